using UnityEngine;

/// <summary>
/// What an enemy is to the player: FartMan reads these when they meet, throws a punched enemy with
/// throwVelocity and scores its points.
/// </summary>
public class Enemy : MonoBehaviour
{
    public bool instantKill;
    public bool isDead;
    public bool invulnerable;

    public Vector2 throwVelocity;
    public int points;
    public Sprite deadSprite;
}
