/*
 * Rises a fixed step every frame; a click plays the pop sound and hides the sprite, but the object
 * stays alive.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    [SerializeField]
    private AudioSource _mPopSound;

    private void OnMouseDown()
    {
        _mPopSound.Play();
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    private void Update() => transform.position += new Vector3(0f, 0.03f);
}
