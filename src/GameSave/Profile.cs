/*
 * Root object JsonUtility saves: settings, the score table and total statistics.
 */
namespace GameSave
{
    [System.Serializable]
    public class Profile
    {
        public Settings settings = new Settings();
        public ScoreTables scoreTables = new ScoreTables();
        public statisticsV2 statistic = new statisticsV2();
    }
}
