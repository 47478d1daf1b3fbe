using UnityEngine;

/// <summary>
/// Sets the player's sleeping flag while the Player-tagged collider is inside this trigger;
/// PlayerController then adds energy each frame the player also stays there.
/// </summary>
public class RestingStop : MonoBehaviour
{
    private PlayerProperties _mPlayer;

    private void Awake() => _mPlayer = FindObjectOfType<PlayerProperties>();

    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsSleeping = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mPlayer.IsSleeping = false;
        }
    }
}
