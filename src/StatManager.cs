/*
 * Each frame, turns the player stats into the fill and color of four progress bars and shows a
 * score taken from TimeManager's hour. Start positions and scales the panel once from the screen
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatManager : MonoBehaviour
{
    [SerializeField]
    private Image _mEnergyProgress;
    [SerializeField]
    private Image _mHungerProgress;
    [SerializeField]
    private Image _mComfortProgress;
    [SerializeField]
    private Image _mBladderProgress;

    [SerializeField]
    private Text _mScoreLabel;

    private PlayerProperties _mPlayer;
    private TimeManager _mTimeManager;

    private void Awake()
    {
        _mPlayer = FindObjectOfType<PlayerProperties>();
        _mTimeManager = FindObjectOfType<TimeManager>();
    }

    private void Start()
    {
        transform.localPosition = new Vector3(Screen.width / 3f, Screen.height / 3.5f);
        // The scale is 1 on a screen 2400 pixels wide and shrinks in proportion below that.
        transform.localScale = new Vector3(Screen.width / 2400f, Screen.width / 2400f);
    }

    private void Update()
    {
        // The clock starts at hour 7, so the score starts at 0 and rises by one each game hour.
        _mScoreLabel.text = "SCORE: " + (_mTimeManager.CurrentHour - 7);

        _mEnergyProgress.fillAmount = (_mPlayer.Energy / PlayerProperties.MaxEnergy);
        // The color fades from green when full to red when empty; for example, fill 0.25 gives red
        // 0.75 and green 0.25.
        _mEnergyProgress.color = new Color(1 - _mEnergyProgress.fillAmount, _mEnergyProgress.fillAmount, 0f);

        _mHungerProgress.fillAmount = (_mPlayer.Stomach / PlayerProperties.StomachCapacity);
        _mHungerProgress.color = new Color(1 - _mHungerProgress.fillAmount, _mHungerProgress.fillAmount, 0f);

        _mComfortProgress.fillAmount = (_mPlayer.ComfortLevel / PlayerProperties.MaxComfortLevel);
        _mComfortProgress.color = new Color(1 - _mComfortProgress.fillAmount, _mComfortProgress.fillAmount, 0f);

        // The bladder bar is inverted so it is full when the bladder is empty; BladderLevel 30
        // gives fill 0.7.
        _mBladderProgress.fillAmount = ((PlayerProperties.MaxBladderLevel - _mPlayer.BladderLevel) / PlayerProperties.MaxBladderLevel);
        _mBladderProgress.color = new Color(1 - _mBladderProgress.fillAmount, _mBladderProgress.fillAmount, 0f);
    }
}
