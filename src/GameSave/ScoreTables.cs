using System.Collections.Generic;

namespace GameSave
{
    [System.Serializable]
    public class ScoreEntry
    {
        public string name;
        public long score;
        public int rank;
    }

    /// <summary>
    /// The ten best scores, best first.
    /// </summary>
    [System.Serializable]
    public class ScoreTables
    {
        public List<ScoreEntry> scores = new List<ScoreEntry>();

        /// <summary>
        /// Goes in after every score at least as high, so an equal score ranks below the older one;
        /// anything pushed past the tenth place is dropped.
        /// </summary>
        public void AddScore(string name, long score, int rank)
        {
            int i = 0;
            while (i < scores.Count && scores[i].score >= score)
            {
                i++;
            }
            scores.Insert(i, new ScoreEntry { name = name, score = score, rank = rank });
            if (scores.Count > 10)
            {
                scores.RemoveRange(10, scores.Count - 10);
            }
        }
    }
}
