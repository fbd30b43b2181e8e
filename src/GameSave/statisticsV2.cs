namespace GameSave
{
    /// <summary>
    /// Play statistics: one game's in cGameController.stats, the totals in the profile.
    /// </summary>
    [System.Serializable]
    public class statisticsV2
    {
        public int Deaths;
        public int KilledEnemies;
        public int KilledBoss;
        public int KilledBigBoss;
        public int ExtraBullets;
        public int ExtraSpeeds;
        public int Meteorstorms;
        public int PerfectCount;
        public int CompleteLevels;
        public int HighestLevel;
        public float MeteorstormsSpeedAverage;
        public float MeteorstormsDistanceAverage;
    }
}
