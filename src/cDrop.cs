/*
 * Weighted random loot tables for normal enemies and bosses. Start sums each table's chance
 * weights into Range and RangeBoss, so it must run before any draw. A draw rolls an integer below
 * that total and walks the table adding weights until the running sum passes the roll. drawDrop
 * rolls DropChance once and spawns DropCount items at one spot, drawDropBoss always spawns one
 * boss item, and drawDropBigBoss spawns DropCount normal items scattered around the position.
 */
using UnityEngine;

public class cDrop : MonoBehaviour {

    [System.Serializable]
    public class ItemsToDrop
    {
        public GameObject Drop;
        public int chance;
    }

    /// <summary>
    /// Percentage compared against a 0 to 100 roll in drawDrop, so 25 spawns loot about one time in
    /// four.
    /// </summary>
    [Range(0.0f, 100.0f)]
    public float DropChance;
    public int DropCount;
    private int Range;
    public ItemsToDrop[] Drop;

    private int RangeBoss;
    public ItemsToDrop[] BossDrop;
    // Use this for initialization
    public void Start () {
        Range = 0;
        foreach (ItemsToDrop DropItem in Drop)
        {
            Range += DropItem.chance;
        }

        RangeBoss = 0;
        foreach (ItemsToDrop DropItem in BossDrop)
        {
            RangeBoss += DropItem.chance;
        }
    }
	
	public void drawDrop(Vector3 position)
    {
        position.z = 1;
        float val = Random.Range(0.0f, 100.0f);
        if (val < DropChance)
        {
            for (int i = 0; i < DropCount; ++i)
            {
                Instantiate(draw(Random.Range(0, Range)), position, Quaternion.Euler(0, 1, 0));
            }
        }
    }

    public void drawDropBoss(Vector3 position)
    {
        position.z = 1;
        
        Instantiate(drawBoss(Random.Range(0, RangeBoss)), position, Quaternion.Euler(0, 1, 0));
        
    }

    public void drawDropBigBoss(Vector3 position)
    {
        position.z = 1;
        for (int i = 0; i < DropCount; ++i)
        {
            // Each item is scattered up to 5 units sideways and from 1 unit below to 5 units above
            // the position.
            Instantiate(draw(Random.Range(0, Range)), position + new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-1.0f, 5.0f), 0), Quaternion.Euler(0, 1, 0));
        }

    }

    private GameObject draw(int i)
    {
        // Example: weights 50, 30 and 20 total 100, and a roll of 65 passes 50 but not 80, so the
        // second item is chosen.
        int range = 0;
        foreach (ItemsToDrop DropItem in Drop)
        {
            range += DropItem.chance;
            // The roll lies in [0, Range), so each item takes exactly its weight's share.
            if (range > i)
            {
                return DropItem.Drop;
            }
        }
        Debug.Log("null: " + i + " : " + range + "/" + Range);
        return null;
    }

    private GameObject drawBoss(int i)
    {
        int range = 0;
        foreach (ItemsToDrop DropItem in BossDrop)
        {
            range += DropItem.chance;
            if (range > i)
            {
                return DropItem.Drop;
            }
        }
        Debug.Log("null: " + i + " : " + range + "/" + Range);
        return null;
    }
}
