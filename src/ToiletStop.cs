/*
 * Sets the player's peeing flag while the Player-tagged collider is inside this trigger;
 * PlayerController uses it to drain the bladder and to open the balloon mini-game when the player
 * stops.
 */
using UnityEngine;

public class ToiletStop : MonoBehaviour
{
    private PlayerProperties _mPlayer;

    private void Awake() => _mPlayer = FindObjectOfType<PlayerProperties>();

    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsPeeing = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsPeeing = false;
        }
    }
}
