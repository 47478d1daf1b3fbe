/*
 * Keeps the camera at its starting horizontal offset from the player after each frame's movement,
 * with its height pinned to a fixed value.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField]
    private GameObject _mPlayer;
    private Vector3 offset;

    private void Start() => offset = transform.position - _mPlayer.transform.position;

    private void LateUpdate()
    {
        transform.position = _mPlayer.transform.position + offset;
        transform.position = new Vector3(transform.position.x, 3.27f, transform.position.z);
    }
}
