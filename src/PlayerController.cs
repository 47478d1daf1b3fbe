/*
 * Drives the player each frame from the shared PlayerProperties flags that the stop triggers set:
 * running right, jumping, stopping, eating by clock hour, peeing, sleeping and opening the balloon
 * mini-game. Stats change by fixed amounts per frame, so their rates depend on frame rate. Each
 * game-over check calls Die. Start letterboxes the camera once, and a repeating invoke slowly
 * raises forward speed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    enum MealType { Breakfast, Snack, Lunch, Dinner, Dangerous }

    private float _mPlayerSpeed = 0.05f;
    private PlayerProperties _mPlayer;
    private TimeManager _mTimeManager;

    /// <summary>
    /// Each eating frame adds the value divided by 200 to Stomach, so lunch adds 3.75 and a
    /// dangerous meal adds 0.5.
    /// </summary>
    private Dictionary<MealType, float> _mMealCalories = new Dictionary<MealType, float>()
    {
        { MealType.Breakfast, 225f },
        { MealType.Snack, 225f },
        { MealType.Lunch, 750f },
        { MealType.Dinner, 300f },
        { MealType.Dangerous, 100f }
    };

    [SerializeField]
    private GameObject _mMiniGamePart;
    [SerializeField]
    private BalloonSpawner _mBalloonSpawner;
    [SerializeField]
    private AudioSource _mFoodSound;
    [SerializeField]
    private AudioSource _mToiletSound;
    [SerializeField]
    private AudioSource _mSleepSound;
    [SerializeField]
    private Camera _mCamera;


    private void Start()
    {
        // Fits the camera viewport to this aspect ratio. For example, a 1920x1080 window has
        // aspect 1.778 and scaleHeight about 0.821, so the viewport keeps full width, gets height
        // 0.821 and a y offset of about 0.09.
        float targetAspect = 2.1653333f;
        float windowAspect = (float)Screen.width / Screen.height;
        float scaleHeight = windowAspect / targetAspect;
        if (scaleHeight < 1.0f)
        {
            Rect rect = _mCamera.rect;
            rect.width = 1.0f;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1.0f - scaleHeight) / 2.0f;
            _mCamera.rect = rect;
        }
        else
        {
            // The window is wider than the target, so the viewport keeps full height and is
            // narrowed and centred horizontally.
            float scaleWidth = 1.0f / scaleHeight;
            Rect rect = _mCamera.rect;
            rect.width = scaleWidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scaleWidth) / 2.0f;
            rect.y = 0;
            _mCamera.rect = rect;
        }
    }

    private void Awake()
    {
        _mPlayer = FindObjectOfType<PlayerProperties>();
        _mTimeManager = FindObjectOfType<TimeManager>();
        // Starting after five seconds, IncreaseSpeed runs every two seconds.
        InvokeRepeating("IncreaseSpeed", 5f, 2f);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("MainMenuScene");
        }

        // While in an eating stop, the hunger death check and the per-frame drain are skipped, and
        // food is added only if the player is also stopped.
        if (!_mPlayer.IsEating)
        {
            if (_mPlayer.Stomach < 0f)
            {
                Debug.Log("HUNGER! GAME OVER!");
                _mPlayer.Die();
            }
            // At a toilet while stopped, the bladder drains 0.1 per frame and the stomach does not
            // empty; Play is called on every draining frame.
            if (_mPlayer.IsPeeing && _mPlayer.IsStaying)
            {
                if (_mPlayer.BladderLevel > 0f)
                {
                    _mPlayer.BladderLevel -= 0.1f;
                    _mToiletSound.Play();
                }
            }
            else
            {
                // Any frame spent neither eating nor peeing while stopped fills the bladder and
                // empties the stomach by 0.02.
                _mPlayer.BladderLevel += 0.02f;
                _mPlayer.Stomach -= 0.02f;
                if (_mPlayer.BladderLevel >= PlayerProperties.MaxBladderLevel)
                {
                    Debug.Log("BLADDER! GAME OVER!");
                    _mPlayer.Die();
                }
                // Sleeping while stopped adds 1 energy per frame, on top of the 0.1 from holding
                // Down.
                if (_mPlayer.IsSleeping && _mPlayer.IsStaying && _mPlayer.Energy <= PlayerProperties.MaxEnergy)
                {
                    _mPlayer.Energy += 1f;
                    _mSleepSound.Play();
                }
            }
        }
        else
        {
            if (_mPlayer.IsStaying)
            {
                // Hours 10–11 and 14–17 match no branch below and stay Snack.
                MealType activeMealType = MealType.Snack;
                if (_mTimeManager.CurrentHour >= 7 && _mTimeManager.CurrentHour < 10)
                {
                    activeMealType = MealType.Breakfast;
                }
                else if (_mTimeManager.CurrentHour >= 12 && _mTimeManager.CurrentHour < 14)
                {
                    activeMealType = MealType.Lunch;
                }
                else if (_mTimeManager.CurrentHour >= 18 && _mTimeManager.CurrentHour < 20)
                {
                    activeMealType = MealType.Dinner;
                }
                else if (_mTimeManager.CurrentHour >= 20 || _mTimeManager.CurrentHour < 7)
                {
                    activeMealType = MealType.Dangerous;
                }
                // Runs on every frame the player stays in an eating stop, and the bladder rises by
                // 1 per frame, so at 60 frames per second an empty bladder reaches 100 in under
                // two seconds.
                _mPlayer.Stomach += _mMealCalories[activeMealType] / 200f;
                _mFoodSound.Play();
                _mPlayer.LastAteTime = Time.time;
                _mPlayer.BladderLevel += 1f;
                if (_mPlayer.BladderLevel >= PlayerProperties.MaxBladderLevel)
                {
                    Debug.Log("BLADDER! GAME OVER!");
                    _mPlayer.Die();
                }
            }
        }

        // Closes the mini-game the same way Phone does.
        if (Input.GetKey(KeyCode.Escape))
        {
            _mPlayer.IsMiniGameActive = false;
            _mMiniGamePart.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 70f));
        }

        // Holding Down stops the player, freezes the animation and restores energy and comfort. At
        // a toilet it also clears old balloons and opens the mini-game, which keeps the player
        // stopped after Down is released.
        if (Input.GetKey(KeyCode.DownArrow))
        {
            _mPlayer.IsStaying = true;
            _mPlayer.gameObject.GetComponent<Animator>().enabled = false;
            if (_mPlayer.Energy < PlayerProperties.MaxEnergy)
            {
                _mPlayer.Energy += 0.1f;
            }
            if (_mPlayer.ComfortLevel <= PlayerProperties.MaxComfortLevel)
            {
                _mPlayer.ComfortLevel += 1f;
            }
            if (_mPlayer.IsPeeing)
            {
                _mPlayer.IsMiniGameActive = true;
                _mBalloonSpawner.CleanUp();
                _mMiniGamePart.SetActive(true);
            }
        }
        else if (!_mPlayer.IsMiniGameActive)
        {
            // Reached only when Down is not held and no mini-game is open.
            _mPlayer.IsStaying = false;
            _mPlayer.gameObject.GetComponent<Animator>().enabled = true;
            // A brick trigger blocks forward motion, but energy still drains.
            if (!_mPlayer.IsStuck)
            {
                transform.position += new Vector3(_mPlayerSpeed, 0f, 0f);
            }
            _mPlayer.Energy -= 0.1f;
            // Comfort drops for ten seconds after the last meal; LastAteTime starts at 0, so this
            // is skipped before the first meal.
            if (_mPlayer.LastAteTime > 0 && (Time.time - _mPlayer.LastAteTime) < 10 && !_mPlayer.IsEating)
            {
                _mPlayer.ComfortLevel -= 0.2f;
            }
            if (_mPlayer.Energy < 0f)
            {
                Debug.Log("EXHAUSTION! GAME OVER!");
                _mPlayer.Die();
            }
        }
    }

    /// <summary>
    /// Adds 0.0001 per call while the player is moving, capped at 0.5; going from 0.05 to the cap
    /// takes 4500 calls.
    /// </summary>
    private void IncreaseSpeed()
    {
        if (!_mPlayer.IsStaying)
        {
            _mPlayerSpeed += 0.0001f;
            _mPlayerSpeed = Mathf.Clamp(_mPlayerSpeed, 0f, 0.5f);
        }
    }
}
