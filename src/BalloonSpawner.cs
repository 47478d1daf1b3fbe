/*
 * Spawns a random balloon type every half second after a one-second delay, parents it to the
 * spawner and queues it. The queue lets the oldest balloon be destroyed once too many exist, and
 * CleanUp destroys every queued balloon.
 */
using System.Collections.Generic;
using UnityEngine;

public class BalloonSpawner : MonoBehaviour
{
    [SerializeField]
    private List<Balloon> _mBalloonTypes;
    private const int _mBalloonLimit = 5;
    private Queue<GameObject> _mCurrentBalloons = new Queue<GameObject>();

    private void Start() => InvokeRepeating("SpawnNewBalloon", 1f, 0.5f);

    public void CleanUp()
    {
        foreach (GameObject balloon in _mCurrentBalloons)
        {
            Destroy(balloon);
        }
        _mCurrentBalloons.Clear();
    }

    public void SpawnNewBalloon()
    {
        // The count is checked before adding, so at most six balloons exist at once.
        if (_mCurrentBalloons.Count > _mBalloonLimit)
        {
            GameObject removeBalloon = _mCurrentBalloons.Dequeue();
            Destroy(removeBalloon);
        }
        float x = Random.Range(-1f, 1f);
        Vector3 position = new Vector3(x, -2.5f);
        int index = Random.Range(0, _mBalloonTypes.Count);
        Balloon newBalloon = Instantiate(_mBalloonTypes[index], position, Quaternion.identity);
        newBalloon.transform.parent = gameObject.transform;
        // Set after parenting so the spawn point is relative to the spawner rather than the world.
        newBalloon.transform.localPosition = position;
        _mCurrentBalloons.Enqueue(newBalloon.gameObject);
    }
}
