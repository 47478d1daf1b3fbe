/*
 * Sets the player's eating flag while the Player-tagged collider is inside this trigger;
 * PlayerController adds food each frame the player also stays there.
 */
using UnityEngine;

public class EatingStop : MonoBehaviour
{
    private PlayerProperties _mPlayer;

    private void Awake() => _mPlayer = FindObjectOfType<PlayerProperties>();

    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsEating = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsEating = false;
        }
    }
}
