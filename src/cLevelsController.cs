/*
 * Steps through the level list. InstanceLevel spawns the prefab at AccualLevel, stamps it with the
 * loop count LevelMod, and advances the index, wrapping to 0 and raising LevelMod after the last
 * entry. A finished level's OnDestroy calls respLevelTime. That either instantiates the next level
 * after a wait or, if that prefab wants the shop, plays the fly-out sequence and opens the shop.
 * Meteorstrom interrupts the current level; EndMeteorstrom resumes the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cLevelsController : MonoBehaviourSingleton<cLevelsController> {

    public GameObject MeteorstromLevel;
    public List<GameObject> ListOfLevels;
    public int loadLevel;
    /// <summary>
    /// Index of the next level to spawn, because InstanceLevel advances it right after spawning.
    /// </summary>
    private static int AccualLevel = 0;
    private static int LevelMod;
    public int LevelModInitialize;
    [HideInInspector]
    public cLevel AccualPlayLevel;
    [HideInInspector]
    public cMeteors AccualPlayMeteors;
    public GameObject FlyToNextLevelAnim;
    public Animator StarField;
    public bool playMeteorstrom;
    public bool flyToNextLevelBool;
    /// <summary>
    /// The static counters restart from inspector values each time this object starts.
    /// </summary>
    private void Start() {
        AccualLevel = 0;
        LevelMod = LevelModInitialize;
        AccualLevel = loadLevel;
        if (playMeteorstrom) {
            Meteorstrom();
        } else {
            respLevelTime(2);
        }
    }

    /// <summary>
    /// OpenShop looks at the upcoming prefab, not the one just finished.
    /// </summary>
    public void respLevelTime(float time) {
        if (OpenShop()) {
            StartCoroutine(FlyToNextLevel());
        } else {
            Invoke("InstanceLevel", time);
        }
    }
    public void InstanceLevelTime(float time) {
        Invoke("InstanceLevel", time);
    }

    public void Meteorstrom() {
        // Ignored while the fly-to-next-level sequence runs. CancelInvoke drops any pending
        // InstanceLevel.
        if (!flyToNextLevelBool) {
            playMeteorstrom = true;
            CancelInvoke();
            if (AccualPlayLevel != null) {
                AccualPlayLevel.Clear();
                AccualPlayLevel = null;
            }
            GameObject[] DestoryItems = GameObject.FindGameObjectsWithTag("Drop Item");
            foreach (GameObject item in DestoryItems) {
                Destroy(item);
            }
            DestoryItems = GameObject.FindGameObjectsWithTag("EnemyBullet");
            foreach (GameObject item in DestoryItems) {
                Destroy(item);
            }
            DestoryItems = GameObject.FindGameObjectsWithTag("Clear");
            foreach (GameObject item in DestoryItems) {
                Destroy(item);
            }

            AccualPlayMeteors = Instantiate(MeteorstromLevel).GetComponent<cMeteors>();
            AccualPlayMeteors.levelControler = this;
        }
    }

    public void EndMeteorstrom() {
        cGameController.CanShot(true);
        playMeteorstrom = false;
        respLevelTime(2);
    }

    IEnumerator FlyToNextLevel() {
        flyToNextLevelBool = true;
        yield return new WaitForSeconds(1);
        GameObject flyAnimation = Instantiate(FlyToNextLevelAnim);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("FlyToNextLevelPlayer");
        StarField.Play("StarFieldAnimation");
        GameObject[] items = GameObject.FindGameObjectsWithTag("Drop Item");
        foreach (GameObject item in items) {
            item.GetComponent<cMover>().moreSpeed();
        }
        Animator anim = flyAnimation.GetComponent<Animator>();
        // The animation is polled once per second, so the shop can open up to a second after 95%
        // of the animation.
        while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95f) {
            yield return new WaitForSeconds(1);
        }
        Destroy(flyAnimation, 2);
        flyToNextLevelBool = false;
        cGameController.OpenShop();
    }

    public bool OpenShop() {
        // The very first level of the first loop never opens the shop.
        if (AccualLevel == 0 && LevelMod == 0) {
            return false;
        }
       return instance.ListOfLevels[AccualLevel].GetComponent<cLevel>().ShowShopAtStart;
    }

    public void InstanceLevel() {
        // During a storm nothing spawns, but the index still advances.
        if (!playMeteorstrom) {
            GameObject levelPrefab = ListOfLevels[AccualLevel];
            cLevel level = levelPrefab.GetComponent<cLevel>();
            level.LevelModulo = LevelMod;
            // The shown number is 1-based across loops: with 5 levels, LevelMod 1 and index 2, it
            // is level 8.
            cGameController.StartLevel(AccualLevel + 1 + LevelMod * ListOfLevels.Count, level.LevelName);
            GameObject NewLevel = Instantiate(levelPrefab);
            AccualPlayLevel = NewLevel.GetComponent<cLevel>();
        }
        if (AccualLevel < ListOfLevels.Count - 1) {
            AccualLevel++;
        } else {
            AccualLevel = 0;
            LevelMod++;
        }
        cGameController.StatisticHighestLevel(AccualLevel + LevelMod * ListOfLevels.Count);
    }
}
