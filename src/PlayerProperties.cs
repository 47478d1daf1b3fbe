/*
 * Holds the player's shared stats and state flags. PlayerController and the trigger scripts write
 * them, and StatManager reads them; Die only logs and shows the end-game screen.
 */
using UnityEngine;

public class PlayerProperties : MonoBehaviour
{
    public const int MaxEnergy = 100;
    public const int StomachCapacity = 100;
    public const int MaxComfortLevel = 100;
    public const int MaxBladderLevel = 100;

    [SerializeField]
    private GameObject _mEndGameScreen;

    public float Energy = MaxEnergy;
    /// <summary>
    /// Integer division gives 100 / 2 = 50, so stomach and comfort start half full.
    /// </summary>
    public float Stomach = StomachCapacity / 2;
    public float ComfortLevel = MaxComfortLevel / 2;
    public float BladderLevel;

    public bool IsStaying;
    public bool IsEating;
    public bool IsPeeing;
    public bool IsSleeping;
    public bool IsMiniGameActive;
    public bool IsStuck;

    public float LastAteTime;

    public void Die()
    {
        Debug.Log("GAME OVER!");
        _mEndGameScreen.SetActive(true);
    }
}
