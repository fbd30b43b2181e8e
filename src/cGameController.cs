/*
 * Holds the state of one run (lives, score, money, pickup counters) and a statistics record.
 * Pickups, levels and the shop change that state by calling static methods, which reach the single
 * instance through `instance`, clamp the new value against inspector limits, then push it to cGUI
 * and cPlayer. Score always flows through AddScore, which applies the multiplier set by the timed
 * x2/x5 bonuses. Crystals live only as active flags in cGUI. CloseShop, RankUP and RankUPClose
 * pass control from the shop to the rank-up screen and then to loading the next level. ScoreList
 * and stats are created in Start, so methods that touch them depend on Start having run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class cGameController : MonoBehaviourSingleton<cGameController> {
    public cDrop MoneyBombDrop;
    [Header("settegins")]
    public int MaxBullets;
    public int MaxSpeed;
    public int MinBullets;
    public int MinSpeed;
    public int MaxMoney;
    public float DropItemTextTime;
    public float ShopCloseLoadLevelTime;
    public float RankUpTime;

    /// <summary>
    /// Score multiplier flags. The bonus methods set at most one of them, and AddScore checks x5
    /// first.
    /// </summary>
    private bool x5 = false;
    private bool x2 = false;

    [Header("Stats")]
    public int Lives;
    public int Rank;
    [HideInInspector]
	public int[] ScoreList;

	[HideInInspector]
	public GameSave.statisticsV2 stats;

    [Header("Score")]
    public int MaxLivesScore;
	public int PerfectScore;
    public int Crystals6;
    public int Crystals7;
	public int ScoreWhenSkullCantNerf;
    /// <summary>
    /// Tracks progress through the skull order Red, Green, Blue: 0 expects Red, 1 follows Red, 2
    /// follows Red then Green. Any skull taken out of order resets it to 0.
    /// </summary>
    private int SkullCount = 0;
    public int Bullets { get; set; }

    public int Speed { get; set; }

    public int LessSpeeds { get; set; }

    public long Score { get; set; }

    public int Money { get; set; }

	void Start () {
		// Ring buffer of 100 slots; AddScore adds each award into the next slot and wraps back to
		// slot 0.
		ScoreList = new int[100];

        x5 = false;
        x2 = false;

        cGUI.instance.UpdateScoreText(Score);
        cGUI.instance.ShowLives(Lives);
        cGUI.instance.UpdateMoneyText(Money);
        cGUI.instance.setSpeedValue((int) cPlayer.instance.speed);
	
		stats = new GameSave.statisticsV2();
	}

	/// <summary>
	/// Being static, this index is not reset when Start recreates ScoreList, so a new list can
	/// start filling at any slot.
	/// </summary>
	private static int currentScoreIndex = 0;

	public static void sPerfect(){
		AddScore(instance.PerfectScore);
		ShowText("*** Perfect ***");
		StatisticPerfectCountAdd();
	}

	public static void StatisticDeathsAdd(){
		instance.stats.Deaths ++;
	}
	public static void StatisticKilledEnemiesAdd(){
		instance.stats.KilledEnemies ++;
	}
	public static void StatisticKilledBossAdd(){
		instance.stats.KilledBoss ++;
	}
	public static void StatisticCompleteLevelsAdd(){
		instance.stats.CompleteLevels ++;
	}
	public static void StatisticKilledBigBossAdd(){
		instance.stats.KilledBigBoss++;
	}
	public static void StatisticExtraBulletsAdd(){
		instance.stats.ExtraBullets ++;
	}
	public static void StatisticExtraSpeedsAdd(){
		instance.stats.ExtraSpeeds ++;
	}
	public static void StatisticHighestLevel(int i){
		instance.stats.HighestLevel = i;
	}
	public static void StatisticMeteorstormsAdd(float speed, float distance){

		// Keeps running averages without storing every sample: the old average times the old count
		// rebuilds the old sum, then the new sample is added. For example, 2 storms averaging 10
		// plus a new speed of 16 give (16 + 10×2) / 3 = 12.
		int newMeteorstormsCount = instance.stats.Meteorstorms + 1;

		double newMeteorstormsSpeedSum = speed + instance.stats.MeteorstormsSpeedAverage * instance.stats.Meteorstorms;
		double newMeteorstormsDistanceSum = distance + instance.stats.MeteorstormsDistanceAverage * instance.stats.Meteorstorms;


		instance.stats.Meteorstorms = newMeteorstormsCount;
		instance.stats.MeteorstormsSpeedAverage = (float) (newMeteorstormsSpeedSum / newMeteorstormsCount);
		instance.stats.MeteorstormsDistanceAverage = (float) (newMeteorstormsDistanceSum / newMeteorstormsCount);

	}
	public static void StatisticPerfectCountAdd(){
		instance.stats.PerfectCount ++;

	}
	public static void MeteorStrom(){
		cLevelsController.instance.Meteorstrom();
	}

    public static void ShowText(string s)
    {
		cGUI.instance.ShowText(s, instance.DropItemTextTime);
    }
    public static void ShowGameOver()
    {
        cGUI.instance.ShowGameOver();
    }
    /// <summary>
    /// Cancels any pending expiry so the timer restarts at `time`, and clears x5 so the bonuses
    /// replace each other instead of stacking. For example, x5 with 3 s left followed by an x2
    /// pickup with time 10 leaves only x2, for 10 s.
    /// </summary>
    public void ScoreX2bonus(float time)
    {
        if (this.IsInvoking("ScorebonusCancel"))
        {
            this.CancelInvoke("ScorebonusCancel");
        }
        instance.x2 = true;
        instance.x5 = false;
        cGUI.instance.x2.SetActive(true);
        cGUI.instance.x5.SetActive(false);
        // Invoke and CancelInvoke find ScorebonusCancel by this string, so renaming the method
        // breaks both bonuses without a compile error.
        this.Invoke("ScorebonusCancel", time);
        ShowText("Score X2");
    }
    public void ScoreX5bonus(float time)
    {
        if (this.IsInvoking("ScorebonusCancel"))
        {
            this.CancelInvoke("ScorebonusCancel");
        }
        instance.x2 = false;
        instance.x5 = true;
        cGUI.instance.x2.SetActive(false);
        cGUI.instance.x5.SetActive(true);
        this.Invoke("ScorebonusCancel", time);
        ShowText("Score X5");
    }
    private void ScorebonusCancel() {
        instance.x2 = false;
        instance.x5 = false;
        cGUI.instance.x2.SetActive(false);
        cGUI.instance.x5.SetActive(false);
        
    }
    public static void MoneyDouble()
    {
        // Doubling is capped at MaxMoney. With a cap of 1000, 600 becomes 1200 and is then set to
        // 1000.
        instance.Money *= 2;
        if (instance.Money >= instance.MaxMoney)
        {
            instance.Money = instance.MaxMoney;
        }
        cGUI.instance.UpdateMoneyText(instance.Money);
        ShowText("Money Double");
    }
    public static void MoneyBomb()
    {
        cLevelsController.instance.AccualPlayLevel.moneyBomb(instance.MoneyBombDrop);
        ShowText("Money Bomb");
    }
    public static void AddCrystal(CrystalColor colr)
    {
		cGUI.instance.ActiveCrystal(colr, true);
        ShowText("Rank Maker");
    }
    
    /// <summary>
    /// Pays out only when all six coloured crystals are active. Silver alone counts for nothing,
    /// but with the six it raises the reward from Crystals6 to Crystals7. All seven flags, silver
    /// included, are cleared afterwards.
    /// </summary>
    public static void CrystalColection()
    {
        if (cGUI.instance.IsCrystalActive(CrystalColor.Blue) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Green) && 
            cGUI.instance.IsCrystalActive(CrystalColor.Orange) && 
            cGUI.instance.IsCrystalActive(CrystalColor.Purple) && 
            cGUI.instance.IsCrystalActive(CrystalColor.Red) && 
            cGUI.instance.IsCrystalActive(CrystalColor.Yellow)) {
			if (cGUI.instance.IsCrystalActive(CrystalColor.Silver))
			{
				AddScore(instance.Crystals7);
				ShowText("Extra Score " + instance.Crystals7);
			}
			else
			{
				AddScore(instance.Crystals6);
				ShowText("Extra Score " + instance.Crystals6);
			}

			cGUI.instance.ActiveCrystal(CrystalColor.Blue,false);
			cGUI.instance.ActiveCrystal(CrystalColor.Green,false);
			cGUI.instance.ActiveCrystal(CrystalColor.Orange,false);
			cGUI.instance.ActiveCrystal(CrystalColor.Purple,false);
			cGUI.instance.ActiveCrystal(CrystalColor.Red,false);
			cGUI.instance.ActiveCrystal(CrystalColor.Yellow,false);
			cGUI.instance.ActiveCrystal(CrystalColor.Silver,false);
		}
	}

    /// <summary>
    /// Returns true whether or not silver is active, which is why callers test HaveCrystals7 first.
    /// </summary>
    public static bool HaveCrystals6()
    {
        if (cGUI.instance.IsCrystalActive(CrystalColor.Blue) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Green) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Orange) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Purple) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Red) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Yellow))
        {
            return true;
		}
		return false;
    }
    public static bool HaveCrystals7()
    {
        if (cGUI.instance.IsCrystalActive(CrystalColor.Blue) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Green) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Orange) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Purple) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Red) &&
            cGUI.instance.IsCrystalActive(CrystalColor.Yellow)&&
            cGUI.instance.IsCrystalActive(CrystalColor.Silver))
        {
            return true;
        }
        return false;
    }

    public static void RemoveCrystals()
    {
		cGUI.instance.ActiveCrystal(CrystalColor.Blue, false);
		cGUI.instance.ActiveCrystal(CrystalColor.Green, false);
		cGUI.instance.ActiveCrystal(CrystalColor.Orange, false);
		cGUI.instance.ActiveCrystal(CrystalColor.Purple, false);
		cGUI.instance.ActiveCrystal(CrystalColor.Red, false);
		cGUI.instance.ActiveCrystal(CrystalColor.Yellow, false);
		cGUI.instance.ActiveCrystal(CrystalColor.Silver, false);
	}


    public static void AddBullet()
    {
        // Bullets counts pickups. The gun's maximum rises by 5 per pickup and is clamped to
        // MaxBullets.
        instance.Bullets++;
        StatisticExtraBulletsAdd();
        cPlayer.instance.gun.AddMAXbulletCount(5);
        if (cPlayer.instance.gun.MAXbulletCount > instance.MaxBullets) {
            cPlayer.instance.gun.MAXbulletCount = instance.MaxBullets;
            cPlayer.instance.gun.AddMAXbulletCount(0);
        }
		ShowText("Extra Bullet");

	}
    public static void AddSpeed()
    {
        instance.Speed ++;
        StatisticExtraSpeedsAdd();
        // Speed rises by 3 per pickup but is capped at MaxSpeed. The GUI receives the value
        // truncated to int.
        cPlayer.instance.speed += 3;
        if (cPlayer.instance.speed > instance.MaxSpeed)
        {
            cPlayer.instance.speed = instance.MaxSpeed;
        }
        cGUI.instance.setSpeedValue((int)cPlayer.instance.speed);
		ShowText("Extra Speed");
		}

    public static void LessSpeed()
    {
        instance.LessSpeeds++;
        // Drops by 6, floored at MinSpeed. With a MinSpeed of 10, a speed of 14 goes to 8 and is
        // then set to 10.
        cPlayer.instance.speed -= 6;
        if (cPlayer.instance.speed < instance.MinSpeed)
        {
            cPlayer.instance.speed = instance.MinSpeed;
        }
        cGUI.instance.setSpeedValue((int)cPlayer.instance.speed);
    }
    /// <summary>
    /// The multiplier applies to every caller, including perfects, crystal payouts and the
    /// extra-life conversion. With x2 active, AddScore(50) adds 100 to both the current ScoreList
    /// slot and Score.
    /// </summary>
    public static void AddScore(int score)
    {
        if (instance.x5)
        {
            score *= 5;
        }
        else if(instance.x2)
        {
            score *= 2;
        }
        // The index is wrapped before it is used, so after slot 99 the next award goes into slot
        // 0.
        if (currentScoreIndex >= instance.ScoreList.Length)
        {
            currentScoreIndex = 0;
        }

        instance.ScoreList[currentScoreIndex++] += score;
        instance.Score += score;
        cGUI.instance.UpdateScoreText(instance.Score);
	}

	public static void AddLive(int i)
	{
	    // A life is added only below 3. At 3 or more, the pickup becomes MaxLivesScore points
	    // instead, and "Extra Live" is still shown.
	    if (instance.Lives < 3) {
	        instance.Lives += i;
	    }
	    else {
	        AddScore(instance.MaxLivesScore);
	    }
        cGUI.instance.ShowLives(instance.Lives);
		ShowText("Extra Live");
	}

    public static void LessLive(int i)
    {
        // Subtracts only while Lives is positive, so at 0 this only refreshes the display.
        if (instance.Lives > 0) {
            instance.Lives -= i;
        }
        cGUI.instance.ShowLives(instance.Lives);
    }

    public static void AddMoney(int i)
    {
        // Any amount that would reach or pass MaxMoney sets money to exactly MaxMoney.
        if (instance.Money + i >= instance.MaxMoney)
        {
            instance.Money = instance.MaxMoney;
        }
        else
        {
            instance.Money += i;
        }
        cGUI.instance.UpdateMoneyText(instance.Money);
		ShowText("Money");
	}
	public static void AddShield(int i)
	{
        cPlayer.instance.ActiveShield(i);
		ShowText("Shield");
	}
	public static void OpenShop()
	{
		cGUI.instance.showShop();
        // Ship input stays disabled until CloseShop turns it back on.
        cPlayer.ShipInputActive = false;
    }
	public static void CloseShop()
	{
        cPlayer.ShipInputActive = true;
        // With all six or seven crystals, the rank-up screen is shown with the score it will
        // award, and level loading is left to RankUPClose using RankUpTime. Otherwise the next
        // level is scheduled after ShopCloseLoadLevelTime. Seven is tested first because
        // HaveCrystals6 is also true in that case.
        cGUI.instance.closeShop(HaveCrystals6());
        if (HaveCrystals7())
        {
            cGUI.instance.ShowRankUP(cGUI.instance.RankScript.GetNextRank(), instance.Crystals7);
        }
        else if (HaveCrystals6()) {
            cGUI.instance.ShowRankUP(cGUI.instance.RankScript.GetNextRank(), instance.Crystals6);
        } else {
            cLevelsController.instance.InstanceLevelTime(instance.ShopCloseLoadLevelTime);
        }
    }
    public static void RankUP()
    {
        cGUI.instance.RankScript.RankUp();
        // The reward is chosen before RemoveCrystals runs, because clearing the flags first would
        // make both checks false.
        if (HaveCrystals7())
        {
            AddScore(instance.Crystals7);
        }
        else
        {
            AddScore(instance.Crystals6);
        }

      
        RemoveCrystals();
    }
    public static void RankUPClose()
    {
        cLevelsController.instance.InstanceLevelTime(instance.RankUpTime);
    }
	public static void StartLevel(int count,string name)
	{
		cGUI.instance.PlayLevelNameAnim(count, name);

	}
	public static void PlayMeteorstromAnim(string name)
	{
		cGUI.instance.PlayMeteorstromAnim(name);
	}
	public static void CanShot(bool canShot)
	{
		cPlayer.instance.CanShot = canShot;
	}

    public static void RedSkull()
    {
        {
            // Each Red skull nerfs the gun, moves the sequence from 0 to 1 (any other count resets
            // it), and lowers speed by 6 with the MinSpeed floor.
            cPlayer.instance.gun.nerfGUN();
            ShowText("Sucker");
            if (instance.SkullCount == 0)
            {
                instance.SkullCount += 1;
            }
            else
            {
                instance.SkullCount = 0;
            }
            // Compensation points are paid only when speed already sits at MinSpeed before this
            // hit. A hit that gets clamped down to MinSpeed pays nothing.
            if (cPlayer.instance.speed == instance.MinSpeed)
            {
                AddScore(instance.ScoreWhenSkullCantNerf);
            }
            instance.LessSpeeds++;
            cPlayer.instance.speed -= 6;
            if (cPlayer.instance.speed < instance.MinSpeed)
            {
                cPlayer.instance.speed = instance.MinSpeed;
            }
            cGUI.instance.setSpeedValue((int)cPlayer.instance.speed);
        }
    }

    public static void GreenSkull()
    {
        {
            cPlayer.instance.gun.nerfGUN();
            ShowText("Sucker");
            // Advances to 2 only directly after a Red skull; any other count resets to 0.
            if (instance.SkullCount == 1)
            {
                instance.SkullCount += 1;
            }
            else
            {
                instance.SkullCount = 0;
            }
            if (cPlayer.instance.speed == instance.MinSpeed)
            {
                AddScore(instance.ScoreWhenSkullCantNerf);
            }
            instance.LessSpeeds++;
            cPlayer.instance.speed -= 6;
            if (cPlayer.instance.speed < instance.MinSpeed)
            {
                cPlayer.instance.speed = instance.MinSpeed;
            }
            cGUI.instance.setSpeedValue((int)cPlayer.instance.speed);
        }
    }

    public static void BlueSkull()
    {

        // When Red and Green came first, the gun is switched to Energy instead of being nerfed.
        // Either way the sequence restarts at 0.
        if (instance.SkullCount == 2)
        {
            ShowText("Skull Bonus Red-Green-Blue");
            cPlayer.instance.gun.SetGun(A.eGun.Energy);
            instance.SkullCount = 0;
        }
        else
        {
            instance.SkullCount = 0;
            cPlayer.instance.gun.nerfGUN();
            ShowText("Sucker");
        }
        // Points are paid only if the gun's maximum is already at MinBullets.
        if (cPlayer.instance.gun.MAXbulletCount == instance.MinBullets)
        {
            AddScore(instance.ScoreWhenSkullCantNerf);
        }
        // Bullets drops on every Blue skull, even when the clamp leaves the gun's maximum
        // unchanged.
        instance.Bullets--;
        cPlayer.instance.gun.AddMAXbulletCount(-5);
        if (cPlayer.instance.gun.MAXbulletCount < instance.MinBullets)
        {
            cPlayer.instance.gun.MAXbulletCount = instance.MinBullets;
            cPlayer.instance.gun.AddMAXbulletCount(0);
        }
    }
}
