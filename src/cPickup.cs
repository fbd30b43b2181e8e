using UnityEngine;

/// <summary>
/// Drop item that applies its kind to the game when the player touches it; value is the lives,
/// the shield seconds or the score bonus time.
/// </summary>
public class cPickup : MonoBehaviour
{
    public enum Kind
    {
        AddBullet, AddSpeed, LessSpeed, AddLive, AddShield, MoneyDouble, MoneyBomb, ScoreX2, ScoreX5, RedSkull, GreenSkull, BlueSkull, MeteorStrom
    }

    public Kind kind;
    public float value;
    public GameObject PickAudio;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Like coins, pickups wait while the player is dead.
            if (cPlayer.instance.dead)
            {
                return;
            }
            Instantiate(PickAudio);
            switch (kind)
            {
                case Kind.AddBullet: cGameController.AddBullet(); break;
                case Kind.AddSpeed: cGameController.AddSpeed(); break;
                case Kind.LessSpeed: cGameController.LessSpeed(); break;
                case Kind.AddLive: cGameController.AddLive((int)value); break;
                case Kind.AddShield: cGameController.AddShield((int)value); break;
                case Kind.MoneyDouble: cGameController.MoneyDouble(); break;
                case Kind.MoneyBomb: cGameController.MoneyBomb(); break;
                case Kind.ScoreX2: cGameController.instance.ScoreX2bonus(value); break;
                case Kind.ScoreX5: cGameController.instance.ScoreX5bonus(value); break;
                case Kind.RedSkull: cGameController.RedSkull(); break;
                case Kind.GreenSkull: cGameController.GreenSkull(); break;
                case Kind.BlueSkull: cGameController.BlueSkull(); break;
                case Kind.MeteorStrom: cGameController.MeteorStrom(); break;
            }
            Destroy(gameObject);
        }
    }
}
