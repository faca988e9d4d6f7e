/*
 * Moves a pair of balls upward at a speed set by the player's level, and swings them sideways
 * while the mouse button is held. Each Tick moves the root transform up, eases each ball toward
 * its center point, and eases the center points toward either the tangent points (held) or the
 * anchor points (released). ResetTangentPoint mirrors the tangent points, so holding the button
 * sweeps the balls back and forth. Start must run before Tick because it records the start
 * position and tangent X values that Init, ResetPosition and ResetTangentPoint restore. Completed,
 * Die and Revive change a shared State value and hand control to the game, UI and ad singletons.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Player : Singleton<Player>, ITick
{
    /// <summary>
    /// Revive sets Idle, which lasts until ToAlive is called, and Init sets Alive. Completed and
    /// Dead each stop their own method from running twice.
    /// </summary>
    public enum State
    {
        Idle,
        Alive,
        Completed,
        Dead
    }

    [Header("Ball components")] 
    public Ball ballLeft;
    public Ball ballRight;
    
    [Header("Movement settings")] 
    public FloatRange lateralRange = new FloatRange(6f, 10f);
    public float lateralFactor = 5f;
    /// <summary>
    /// Added every Tick to the base speed that Speed() picks from the level.
    /// </summary>
    public float speedMod;

    [Header("Ball left")]
    public Transform anchorPoint1;
    public Transform centerPoint1;
    public Transform tangentPoint1;
    /// <summary>
    /// Start records this X value, and ResetTangentPoint later restores it or its negation.
    /// </summary>
    protected float _tangentStartX1;
    
    [Header("Ball right")]
    public Transform anchorPoint2;
    public Transform centerPoint2;
    public Transform tangentPoint2;
    protected float _tangentStartX2;

    [Space(1)]
    [Header("Effects")]
    public GameObject fxDead;

    protected State _currState;
    protected Vector3 _startPosition;
    protected Color _trailColor;

    public float LateralSpeed { get; set; }

    public float MoveSpeed { get; set; }

    public bool HasTouched { get; set; }

    public bool Begin { get; set; }

    public float TimePlay { get; set; }

    public float PositionY => transform.position.y;
    /// <summary>
    /// Vertical distance travelled since Start, because Tick moves the root only along y.
    /// </summary>
    public float Distance => transform.position.y - _startPosition.y;

    private void Start()
    {
        _startPosition = transform.position;
        _tangentStartX1 = tangentPoint1.position.x;
        _tangentStartX2 = tangentPoint2.position.x;
        RefreshSkin();
    }

    public void RefreshSkin()
    {
        ballLeft.Init(Singleton<DataManager>.Instance.GetCurrentCharacterSkin());
        ballRight.Init(Singleton<DataManager>.Instance.GetCurrentCharacterSkin());
    }

    public void Init()
    {
        // Init also restores Begin, HasTouched, the state, the skin and TimePlay; ResetPosition
        // below restores only the transforms.
        transform.position = _startPosition;
        ballLeft.transform.localPosition = Vector3.zero;
        ballRight.transform.localPosition = Vector3.zero;
        Begin = true;
        HasTouched = false;
        _currState = State.Alive;
        var currentSkin = Singleton<DataManager>.Instance.GetCurrentCharacterSkin();
        ballLeft.gameObject.SetActive(true);
        ballRight.gameObject.SetActive(true);
        
        ballLeft.Init(currentSkin);
        ballRight.Init(currentSkin);
        
        // Kept for SpawnFxDead, which tints the death particles with this color.
        _trailColor = currentSkin.trailColor;
        TimePlay = 0;
    }

    /// <summary>
    /// Picks the base climb speed from the saved level in tiers: below 5 is easy, below 10 medium,
    /// below 30 hard, and anything else super hard. For example, level 7 fails the first test and
    /// returns the medium value.
    /// </summary>
    public float Speed()
    {
        if (Profile.Instance.Level < 5)
        {
            return Singleton<DataManager>.Instance.gameVariables.characterEasySpeed;
        }

        if (Profile.Instance.Level < 10)
        {
            return Singleton<DataManager>.Instance.gameVariables.characterMediumSpeed;
        }

        if (Profile.Instance.Level < 30)
        {
            return Singleton<DataManager>.Instance.gameVariables.characterHardSpeed;
        }

        return Singleton<DataManager>.Instance.gameVariables.characterSuperHardSpeed;
    }

    public void ResetPosition()
    {
        transform.position = _startPosition;
        ballLeft.transform.localPosition = Vector3.zero;
        ballRight.transform.localPosition = Vector3.zero;
    }

    public void Tick(float dt)
    {
        // If movement has not begun, a press starts it and sets LateralSpeed to zero, so the held
        // easing below ramps up from zero rather than from min.
        if (Input.GetMouseButtonDown(0))
        {
            HasTouched = true;
            if (!Begin)
            {
                Begin = true;
                LateralSpeed = 0;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing the button snaps the tangent points back to their start X values, so the
            // next press swings the same way first.
            ResetTangentPoint();
            HasTouched = false;
        }

        // Input is read before this return so that the first press can set Begin.
        if (!Begin)
        {
            return;
        }

        MoveSpeed = Speed() + speedMod;
        transform.position += Vector3.up * dt * MoveSpeed;
        ballLeft.Tick(dt);
        ballRight.Tick(dt);

        // Hình cầu tự động di chuyển về vị trí lần chạm trước đó (Ở trên không chạm)
        if (!HasTouched)
        {
            // While released, the centers ease back to the anchors at 1.5 times the minimum rate.
            LateralSpeed = lateralRange.min;
            centerPoint1.position =
                Vector3.Lerp(centerPoint1.position,
                    anchorPoint1.position,
                    Time.deltaTime * LateralSpeed * 1.5f);
            
            centerPoint2.position =
                Vector3.Lerp(centerPoint2.position,
                    anchorPoint2.position,
                    Time.deltaTime * LateralSpeed * 1.5f);
        }

        // Di chuyển của hình cầu
        ballLeft.transform.position =
            Vector3.Lerp(ballLeft.transform.position,
                centerPoint1.position,
                Time.deltaTime * LateralSpeed);
        
        ballRight.transform.position =
            Vector3.Lerp(ballRight.transform.position,
                centerPoint2.position,
                Time.deltaTime * LateralSpeed);

        // Di chuyển của trung tâm điểm
        if (HasTouched)
        {
            // While held, the rate closes on lateralRange.max by a fraction each frame. With
            // lateralFactor 5 and a 0.02 s frame, each frame closes 10% of the remaining gap.
            LateralSpeed =
                Mathf.Lerp(LateralSpeed, lateralRange.max, Time.deltaTime * lateralFactor);
            
            centerPoint1.position =
                Vector3.Lerp(centerPoint1.position,
                    tangentPoint1.position,
                    Time.deltaTime * LateralSpeed);
            
            centerPoint2.position =
                Vector3.Lerp(centerPoint2.position,
                    tangentPoint2.position,
                    Time.deltaTime * LateralSpeed);

            // Only the left center is checked. Once it is within 0.01 units of its tangent in x,
            // both tangent points flip to the other side.
            if (Mathf.Abs(centerPoint1.position.x - tangentPoint1.position.x) < 0.01f)
            {
                ResetTangentPoint(true);
            }
        }

        TimePlay += dt;
    }

    /// <summary>
    /// With check false, the tangent points return to their start X. With check true they toggle:
    /// if tangent 1 is on the opposite side of zero from its start (negative product), the start
    /// values are restored; otherwise both are negated. Example with start X 2: at 2 the product is
    /// 4, so the point moves to -2; at -2 the product is -4, so it returns to 2.
    /// </summary>
    private void ResetTangentPoint(bool check = false)
    {
        float tangentX1 = _tangentStartX1;
        float tangentX2 = _tangentStartX2;
        if (check)
        {
            if (tangentPoint1.position.x * _tangentStartX1 < 0)
            {
                tangentX1 = _tangentStartX1;
                tangentX2 = _tangentStartX2;
            }
            else
            {
                tangentX1 = -_tangentStartX1;
                tangentX2 = -_tangentStartX2;
            }
        }

        // The sorting order is read from tangent 1 before it is moved below. If tangent 1 is below
        // zero, the left ball gets order 1 and the right ball order 2; otherwise the orders swap.
        if (tangentPoint1.position.x < 0)
        {
            ballLeft.SetSortingOrder(1);
            ballRight.SetSortingOrder(2);
        }
        else
        {
            ballLeft.SetSortingOrder(2);
            ballRight.SetSortingOrder(1);
        }

        tangentPoint1.position = new Vector3(tangentX1, tangentPoint1.position.y, tangentPoint1.position.z);
        tangentPoint2.position = new Vector3(tangentX2, tangentPoint2.position.y, tangentPoint2.position.z);
    }

    public void Completed()
    {
        // Repeated calls return early, so PushGameOver runs once per completion.
        if (_currState == State.Completed)
        {
            return;
        }

        _currState = State.Completed;
        Singleton<GameManager>.Instance.PushGameOver();
    }

    public void Die()
    {
        // This guard stops the effects and the revive or game-over choice from running twice.
        if (_currState == State.Dead)
        {
            return;
        }

        _currState = State.Dead;
        if (Profile.Instance.Vibration)
        {
            Handheld.Vibrate();
        }

        Camera.main.GetComponent<PerlinShake>().PlayShake();
        ballLeft.OnDead();
        ballRight.OnDead();

        // Revive is offered only when an ad is ready, no revive has been used yet (Revive sets
        // that flag), and more than 49% of the level is done. For example, 0.5 qualifies and 0.49
        // does not.
        if (Singleton<UnityAdsManager>.Instance.IsReviveReady() &&
            !Singleton<PlayerStats>.Instance.Revived &&
            Singleton<PlayerStats>.Instance.LevelPercentCompleted > 0.49f)
        {
            Singleton<UIManager>.Instance.PushScreen("Revive");
        }
        else
        {
            Singleton<GameManager>.Instance.PushGameOver();
        }
        
    }
    public void Revive()
    {
        Singleton<SoundManager>.Instance.PlaySfx(SoundType.Revive);
        // Obstacles within 2.5 units are cleared before play resumes from the same position.
        DespawnNeighboor();
        // The state becomes Idle, not Alive; ToAlive must be called to return to Alive.
        _currState = State.Idle;
        Singleton<PlayerStats>.Instance.Revived = true;
        ballLeft.OnRevive();
        ballRight.OnRevive();
        Singleton<UIManager>.Instance.gameHUD.ActiveTouchToPlay(true);
    }

    private void DespawnNeighboor()
    {
        var layerMask = LayerMask.GetMask(Constant.LAYER_OBSTACLE);
        // Each collider on the obstacle layer within 2.5 units of the root is removed from
        // ObjectManager's tracking and despawned through ObjectFactory.
        var collider2Ds = Physics2D.OverlapCircleAll(transform.position, 2.5f, layerMask);
        foreach (var col in collider2Ds)
        {
            if (col != null)
            {
                var obs = col.GetComponent<Obstacle>();
                if (obs != null)
                {
                    Singleton<ObjectManager>.Instance.RemoveObstacle(obs);
                    ObjectFactory.Despawn(obs.transform);
                }
            }
        }
    }

    void SpawnFxDead()
    {
        // Spawns one particle effect per ball, each at that ball's current position.
        GameObject dead = Instantiate(fxDead, ballLeft.transform.position, fxDead.transform.localRotation);
        GameObject dead2 = Instantiate(fxDead, ballRight.transform.position, fxDead.transform.localRotation);
        // Set color
        var main = dead.GetComponent<ParticleSystem>().main;
        main.startColor = _trailColor;
        var main2 = dead2.GetComponent<ParticleSystem>().main;
        main2.startColor = _trailColor;
    }

    public bool IsCompletedLevel()
    {
        return _currState == State.Completed;
    }

    public bool IsDead()
    {
        return _currState == State.Dead;
    }

    public bool IsIdle()
    {
        return _currState == State.Idle;
    }

    // Convert to Alive state
    public void ToAlive()
    {
        _currState = State.Alive;
    }

    public void CoinCollected()
    {
        // Counts the coin for this run in PlayerStats and adds it to the saved total, since the
        // Coin setter writes to PlayerPrefs.
        Singleton<PlayerStats>.Instance.CoinCollected++;
        Profile.Instance.Coin += 1;
        Singleton<SoundManager>.Instance.PlaySfx(SoundType.CollectCoin);
    }
}
