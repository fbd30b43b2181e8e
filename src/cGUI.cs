using A;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD texts and icons plus the shop, rank-up, meteor storm and game over panels with their
/// buttons.
/// </summary>
public class cGUI : MonoBehaviourSingleton<cGUI> {
    [Header("HUD")]
    public Text ScoreText;
    public Text LivesText;
    public Text MoneyText;
    public Text SpeedText;
    public Text InfoText;
    public Text LevelNameText;
    public GameObject x2;
    public GameObject x5;
    // One icon per CrystalColor, indexed by its value; an active icon means the colour is held.
    public GameObject[] Crystals;

    [Header("Sliders")]
    public GameObject HPBoss1;
    public GameObject MeteorSpeedSlider;
    public GameObject MeteorValueSlider;

    [Header("Shop")]
    public GameObject ShopPanel;
    public cShotGunOnUI ShopGuns;

    [Header("Rank")]
    public GameObject RankUpPanel;
    public Text RankUpText;
    public cRank RankScript;

    [Header("Meteorstrom")]
    public GameObject MeteorstromPanel;
    public Text MeteorstromText;

    [Header("Game Over")]
    public GameObject GameOverPanel;
    public cGameOver GameOver;

    [Header("Times")]
    public float LevelNameTime;
    public float MeteorstromStatsTime;

    // The gun picked in the shop, bought by BuyGun.
    private eGun selectedGun;

    public void UpdateScoreText(long score) {
        ScoreText.text = score.ToString();
    }

    public void ShowLives(int lives) {
        LivesText.text = lives.ToString();
    }

    public void UpdateMoneyText(int money) {
        MoneyText.text = money.ToString();
    }

    public void setSpeedValue(int speed) {
        SpeedText.text = speed.ToString();
    }

    /// <summary>
    /// A new text restarts the timer, so it stays for the full time.
    /// </summary>
    public void ShowText(string s, float seconds) {
        InfoText.text = s;
        InfoText.gameObject.SetActive(true);
        CancelInvoke("HideText");
        Invoke("HideText", seconds);
    }

    private void HideText() {
        InfoText.gameObject.SetActive(false);
    }

    public void PlayLevelNameAnim(int number, string name) {
        ShowLevelName("Level " + number + "\n" + name);
    }

    public void PlayMeteorstromAnim(string name) {
        ShowLevelName("Meteor Storm\n" + name);
    }

    private void ShowLevelName(string s) {
        LevelNameText.text = s;
        LevelNameText.gameObject.SetActive(true);
        CancelInvoke("HideLevelName");
        Invoke("HideLevelName", LevelNameTime);
    }

    private void HideLevelName() {
        LevelNameText.gameObject.SetActive(false);
    }

    public void ActiveCrystal(CrystalColor color, bool active) {
        Crystals[(int)color].SetActive(active);
    }

    public bool IsCrystalActive(CrystalColor color) {
        return Crystals[(int)color].activeSelf;
    }

    public void ShowMetoerSliders() {
        MeteorSpeedSlider.SetActive(true);
        MeteorValueSlider.SetActive(true);
    }

    public void HideMeteorSliders() {
        MeteorSpeedSlider.SetActive(false);
        MeteorValueSlider.SetActive(false);
    }

    /// <summary>
    /// Shows the storm result for MeteorstromStatsTime, then the next level comes.
    /// </summary>
    public void MeteorstromStats(int speedPercent, int distancePercent) {
        MeteorstromText.text = "Speed: " + speedPercent + " %\nDistance: " + distancePercent + " %";
        MeteorstromPanel.SetActive(true);
        cGameController.StatisticMeteorstormsAdd(speedPercent, distancePercent);
        Invoke("EndMeteorstromStats", MeteorstromStatsTime);
    }

    private void EndMeteorstromStats() {
        MeteorstromPanel.SetActive(false);
        cLevelsController.instance.EndMeteorstrom();
    }

    /// <summary>
    /// Opens with the player's current gun picked and previewed.
    /// </summary>
    public void showShop() {
        ShopPanel.SetActive(true);
        selectedGun = cPlayer.instance.gun.CurrentGun;
        ShopGuns.ShowGun(selectedGun);
    }

    public void closeShop(bool haveCrystals) {
        ShopPanel.SetActive(false);
        ShopGuns.HideAnyGun();
    }

    public void ShowRankUP(int rank, int score) {
        RankUpText.text = "Rank " + rank + "\nBonus " + score;
        RankUpPanel.SetActive(true);
    }

    public void ShowGameOver() {
        GameOverPanel.SetActive(true);
        GameOver.Initialize();
    }

    // Buttons

    public void SelectGun(eGun g) {
        selectedGun = g;
        ShopGuns.ShowGun(g);
    }

    /// <summary>
    /// Buys the picked gun when the money covers its Cost; otherwise nothing happens.
    /// </summary>
    public void BuyGun() {
        int cost = cPlayer.instance.gun.Guns[(int)selectedGun].Cost;
        if (cGameController.instance.Money >= cost) {
            cGameController.instance.Money -= cost;
            UpdateMoneyText(cGameController.instance.Money);
            cPlayer.instance.gun.SetGun(selectedGun);
        }
    }

    public void CloseShopButton() {
        cGameController.CloseShop();
    }

    public void RankUpButton() {
        cGameController.RankUP();
        RankUpPanel.SetActive(false);
        cGameController.RankUPClose();
    }
}
