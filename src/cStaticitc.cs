/*
 * Shows and accumulates lifetime statistics kept in GameSave.GameSave.profile.statistic. On Start
 * the component writes each counter into the Text of a child named "Value" under the matching
 * assigned GameObject, with the two meteorstorm averages shown to three decimals and a percent
 * sign. The static saveStatistic merges a batch of statistics into that same profile object:
 * counters are summed, the highest level is kept as a maximum, and the meteorstorm averages are
 * combined weighted by their counts. Statistics merged after Start appear only when Start runs
 * again.
 */
using UnityEngine;
using GameSave;
using UnityEngine.UI;

public class cStaticitc : MonoBehaviour
{
    public GameObject Deaths;
    public GameObject KilledEnemies;
    public GameObject KilledBoss;
    public GameObject KillesBigBoss;
    public GameObject ExtraBullets;
    public GameObject ExtraSpeeds;
    public GameObject Meteorstorms;
    public GameObject MeteorstormsSpeedAverage;
    public GameObject MeteorstormsDistanceAverage;
    public GameObject PerfectCount;
    public GameObject CompleteLevels;
    public GameObject HighestLevel;

    // Start is called before the first frame update
    public void Start()
    {
        SetDataMenu();
    }

    private void SetDataMenu()
    {
        // Each assigned GameObject needs a child named "Value" with a Text component, otherwise
        // Find or GetComponent yields null and the assignment throws.
        statisticsV2 stat = GameSave.GameSave.profile.statistic;
        Deaths.transform.Find("Value").GetComponent<Text>().text = stat.Deaths.ToString();
        KilledEnemies.transform.Find("Value").GetComponent<Text>().text = stat.KilledEnemies.ToString();
        KilledBoss.transform.Find("Value").GetComponent<Text>().text = stat.KilledBoss.ToString();
        KillesBigBoss.transform.Find("Value").GetComponent<Text>().text = stat.KilledBigBoss.ToString();
        ExtraBullets.transform.Find("Value").GetComponent<Text>().text = stat.ExtraBullets.ToString();
        ExtraSpeeds.transform.Find("Value").GetComponent<Text>().text = stat.ExtraSpeeds.ToString();

        Meteorstorms.transform.Find("Value").GetComponent<Text>().text = stat.Meteorstorms.ToString();
        // N3 gives three decimals with the current culture's separators, e.g. 12.3456 becomes
        // "12.346 %".
        MeteorstormsSpeedAverage.transform.Find("Value").GetComponent<Text>().text = stat.MeteorstormsSpeedAverage.ToString("N3") + " %";
        MeteorstormsDistanceAverage.transform.Find("Value").GetComponent<Text>().text = stat.MeteorstormsDistanceAverage.ToString("N3") + " %";
        PerfectCount.transform.Find("Value").GetComponent<Text>().text = stat.PerfectCount.ToString();
        CompleteLevels.transform.Find("Value").GetComponent<Text>().text = stat.CompleteLevels.ToString();
        HighestLevel.transform.Find("Value").GetComponent<Text>().text = stat.HighestLevel.ToString();
    }

    /// <summary>
    /// Добавление данных для статистики
    /// </summary>
    /// <param name="e">Данные для добавления</param>
    public static void saveStatistic(statisticsV2 e)
    {
        statisticsV2 profile = GameSave.GameSave.profile.statistic;

        profile.Deaths += e.Deaths;
        profile.KilledEnemies += e.KilledEnemies;
        profile.KilledBoss += e.KilledBoss;
        profile.KilledBigBoss += e.KilledBigBoss;
        profile.ExtraBullets += e.ExtraBullets;
        profile.ExtraSpeeds += e.ExtraSpeeds;
        profile.PerfectCount += e.PerfectCount;
        profile.CompleteLevels += e.CompleteLevels;

        // HighestLevel is kept as a maximum, not summed.
        if (profile.HighestLevel < e.HighestLevel) profile.HighestLevel = e.HighestLevel;

        // Skipping an empty batch avoids a 0/0 average when the profile also has no meteorstorms.
        if (e.Meteorstorms != 0)
        {// Проверка, что есть хотябы один метеорит

            int totalMeteorstorms = profile.Meteorstorms + e.Meteorstorms;
            // Multiplying each average by its count recovers the totals, e.g. profile 4 at 50 and
            // batch 1 at 100 give (200 + 100) / 5 = 60.
            double totalSpeed = profile.Meteorstorms * profile.MeteorstormsSpeedAverage + e.Meteorstorms * e.MeteorstormsSpeedAverage;
            double totalDistance = profile.Meteorstorms * profile.MeteorstormsDistanceAverage + e.Meteorstorms * e.MeteorstormsDistanceAverage;

            profile.Meteorstorms = totalMeteorstorms;
            // The division is done in double and the result cast to float.
            profile.MeteorstormsSpeedAverage = (float)(totalSpeed / totalMeteorstorms);
            profile.MeteorstormsDistanceAverage = (float)(totalDistance / totalMeteorstorms);
        }
    }
}
