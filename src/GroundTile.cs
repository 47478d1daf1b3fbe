/*
 * Asks the TileSpawner for the next tile the first time the player collides with this tile; the
 * flag stops later contacts from spawning more.
 */
using UnityEngine;

public class GroundTile : MonoBehaviour
{
    private TileSpawner _mTileSpawner;
    private bool _mIsTileSpawned;

    private void Awake() => _mTileSpawner = FindObjectOfType<TileSpawner>();

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player" && !_mIsTileSpawned)
        {
            _mTileSpawner.SpawnNewTile();
            _mIsTileSpawned = true;
        }
    }
}
