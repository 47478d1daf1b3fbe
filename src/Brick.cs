/*
 * Marks the player as stuck while a collider tagged Player is inside this trigger and clears the
 * flag on exit; PlayerController then skips forward movement.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    private PlayerProperties _mPlayer;

    private void Awake() => _mPlayer = FindObjectOfType<PlayerProperties>();

    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsStuck = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsStuck = false;
        }
    }
}
