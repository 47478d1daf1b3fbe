/*
 * A click closes the mini-game: it plays a sound, clears the player's mini-game flag so
 * PlayerController resumes movement, and hides the mini-game object.
 */
using UnityEngine;

public class Phone : MonoBehaviour
{
    [SerializeField]
    private AudioSource _mCloseSound;
    private PlayerProperties _mPlayer;

    [SerializeField]
    private GameObject _mMiniGamePart;

    private void Awake() => _mPlayer = FindObjectOfType<PlayerProperties>();

    private void OnMouseDown()
    {
        _mCloseSound.Play();
        _mPlayer.IsMiniGameActive = false;
        _mMiniGamePart.SetActive(false);
    }
}
