/*
 * Builds the ground as a row of tiles 10 units apart and picks each tile type by weighted random.
 * Start places four tiles, and GroundTile asks for one more when the player first touches it. A
 * queue of spawned tiles lets the oldest be destroyed once the limit is passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileSpawner : MonoBehaviour
{
    [SerializeField]
    private List<GroundTile> _mTileTypes;
    private int _mCurrentIndex;
    /// <summary>
    /// Since the count is checked before adding, up to seven tiles exist before the oldest is
    /// removed.
    /// </summary>
    private const int _mTileLimit = 6;
    private Queue<GameObject> _mCurrentTiles = new Queue<GameObject>();

    private void Start()
    {
        SpawnNewTile();
        SpawnNewTile();
        SpawnNewTile();
        SpawnNewTile();
    }

    public void SpawnNewTile()
    {
        if (_mCurrentTiles.Count > _mTileLimit)
        {
            GameObject removeTile = _mCurrentTiles.Dequeue();
            Destroy(removeTile);
        }
        Vector3 position = new Vector3(_mCurrentIndex * 10, 0f);
        // Weights follow the order of the tile-type list, so with four types the first has chance
        // 1/7 and each other type 2/7.
        int[] weights = new int[] { 1, 2, 2, 2 };
        int index = GetRandomWeightedIndex(weights);
        GroundTile newTile = Instantiate(_mTileTypes[index], position, Quaternion.identity);
        _mCurrentTiles.Enqueue(newTile.gameObject);
        _mCurrentIndex++;
    }

    /// <summary>
    /// Walks the types in order and takes each with chance weight over the remaining sum, returning
    /// the last type if none is picked earlier. With weights 1,2,2,2, index 1 gets 6/7 × 2/6 = 2/7.
    /// The loop bound comes from the tile-type count, so weights needs at least that count minus
    /// one entries.
    /// </summary>
    public int GetRandomWeightedIndex(int[] weights)
    {
        float weightsSum = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            weightsSum += weights[i];
        }
        int resultIndex = 0;
        for (int lastIndex = _mTileTypes.Count - 1; resultIndex < lastIndex; ++resultIndex)
        {
            if (Random.Range(0f, weightsSum) < weights[resultIndex])
            {
                return resultIndex;
            }
            weightsSum -= weights[resultIndex];
        }
        return resultIndex;
    }
}
