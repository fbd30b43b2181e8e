/*
 * Base enemy with health, score value, drop and score switches, and a timed hit flash over all
 * child sprites. hit lowers HP and, if the enemy survives, arms hitTimer and sets Hit to 1.
 * Subclasses call hitCalculate every frame; it tints the sprites once, then restores white after
 * hitTime seconds. Subclasses also handle death when they see HP below 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class cEnemy : MonoBehaviour {

    public int HP = 100;
    public int Score = 100;
    public GameObject Explosion;
    protected bool MakeDrop = true;
    protected bool AddScore = true;

    [HideInInspector]
    public Animator anim;

    [HideInInspector]
    public cLevel Level;

    public Color32 HITcolor;
    [HideInInspector]
    protected float hitTimer;
    public float hitTime = 0.5f;
    [HideInInspector]
    public List<SpriteRenderer> Sprites;
    [HideInInspector]
    public short Hit;

    public virtual void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        initializeSprites();
    }

    public void initializeSprites()
    {
        Sprites = new List<SpriteRenderer>();
        if (gameObject.GetComponentsInChildren<SpriteRenderer>().Length != 0)
        {
            foreach (SpriteRenderer sprite in gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                Sprites.Add(sprite);
            }
        }
    }

    public void DontDrop()
    {
        MakeDrop = false;
    }

    public void DontScore()
    {
        AddScore = false;
    }

    public virtual void hit(int DMG)
    {
        HP -= DMG;
        // A fatal hit arms no flash, because the subclass removes the enemy instead.
        if (HP > 0)
        {
            hitTimer = hitTime + Time.time;
            Hit = 1;
        }
    }

    public virtual void hitCalculate()
    {
        if (Hit != 0)
        {
            if (Time.time <= hitTimer)
            {
                // The tint is applied only when Hit moves from 1 to 2; a new hit during the flash
                // sets 1 again and extends the timer.
                if (Hit != 2)
                {
                    foreach (SpriteRenderer sprite in Sprites)
                    {
                        sprite.color = HITcolor;
                    }
                    Hit = 2;
                }
                
            }
            else
            {
                foreach (SpriteRenderer sprite in Sprites)
                {
                    sprite.color = Color.white;
                }
                Hit = 0;
            }
        }
    }
    public virtual void hit(int DMG, Vector2 Point)
    {
        HP -= DMG;
        if (HP > 0)
        {
            hitTimer = hitTime + Time.time;
            Hit = 1;
        }
            
    }
}
