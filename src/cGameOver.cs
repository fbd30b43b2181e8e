/*
 * Drives the game-over panel. Initialize formats the final score with dot separators, shows the
 * name input only when cHighScore accepts the score, and saves statistics. Retry and Quit both
 * store the score under the typed nickname before changing scene.
 */
using GameSave;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cGameOver : MonoBehaviour
{
    public Text nickname;
    public GameObject Input;
    public Text GameOverScore;
    public Text OkText;

    private void saveScore()
    {
        GameSave.GameSave.profile.scoreTables.AddScore(nickname.text, cGameController.instance.Score, cGameController.instance.Rank);
        GameSave.GameSave.instance.SaveProfile();
    }

    public void Initialize()
    {
        string s = cGameController.instance.Score.ToString();
        // Inserts from the right so earlier positions stay valid: 1234567 becomes 1234.567 and
        // then 1.234.567. Strings of three digits or fewer are left unchanged.
        for (int i = s.Length - 3; i >= 1; i -= 3)
        {         
            s = s.Insert(i, ".");
        }

        if (cHighScore.IsEnoughToSave(cGameController.instance.Score))
        {
            GameOverScore.text = "NEW HI SCORE !!!\n" + s;
            Input.SetActive(true);
        }
        else
        {
            GameOverScore.text = "SCORE:\n" + s;
            Input.SetActive(false);
        }

        cStaticitc.saveStatistic(cGameController.instance.stats);
        GameSave.GameSave.instance.SaveProfile();
    }

    public void Retry()
    {
        saveScore();
        SceneManager.LoadScene("game");
    }

    public void Quit()
    {
        saveScore();
        cMonetize.ShowAds();
        SceneManager.LoadScene("menu");
    }
}
