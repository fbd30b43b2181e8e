using UnityEngine;

/// <summary>
/// Rank is kept on cGameController.Rank, which the score table saves.
/// </summary>
public class cRank : MonoBehaviour {

    public int GetNextRank() {
        return cGameController.instance.Rank + 1;
    }

    public void RankUp() {
        cGameController.instance.Rank++;
    }
}
