/*
 * On click, plays a sound, waits one second in a coroutine so it can be heard, then loads the main
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniGameController : MonoBehaviour
{
    [SerializeField]
    private AudioSource _mClickSound;

    private void OnMouseDown() => StartCoroutine(LoadGame());

    private IEnumerator LoadGame()
    {
        _mClickSound.Play();
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("MainScene");
    }
}
