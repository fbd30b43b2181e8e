using System.Collections.Generic;
using GameSave;

public static class cHighScore {

    /// <summary>
    /// True when the score would enter the saved table of ten: the table is not full, or the
    /// score beats the lowest kept one (the table is kept best first).
    /// </summary>
    public static bool IsEnoughToSave(long score) {
        List<ScoreEntry> scores = GameSave.GameSave.profile.scoreTables.scores;
        return scores.Count < 10 || score > scores[scores.Count - 1].score;
    }
}
