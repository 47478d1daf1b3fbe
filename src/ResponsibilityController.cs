/*
 * Moves a chaser right by a per-frame step and ends the game when the player enters its trigger.
 * After five seconds, the step grows by 0.0001 every ten seconds while the player is moving,
 * capped at 0.5.
 */
using UnityEngine;

public class ResponsibilityController : MonoBehaviour
{
    private PlayerProperties _mPlayer;
    [SerializeField]
    private AudioSource _mDieSound;
    private float _mSpeed = 0.01f;

    private void Awake()
    {
        _mPlayer = FindObjectOfType<PlayerProperties>();
        InvokeRepeating("IncreaseSpeed", 5f, 10f);
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            _mDieSound.Play();
            _mPlayer.Die();
        }
    }

    private void Update() => transform.position += new Vector3(_mSpeed, 0f, 0f);

    private void IncreaseSpeed()
    {
        if (!_mPlayer.IsStaying)
        {
            _mSpeed += 0.0001f;
            _mSpeed = Mathf.Clamp(_mSpeed, 0f, 0.5f);
        }
    }
}
