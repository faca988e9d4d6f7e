/*
 * Pooled pickup. On first player contact it plays a sound and starts a coroutine that rotates the
 * main camera about z to TargetZ, and it despawns itself once the rotation finishes. CameraRotate
 * is a hand-written IEnumerator that Unity steps each frame, yielding WaitForEndOfFrame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Spinner : Entity
{
    protected bool _collected;
    protected CameraRotate _cameraRotate;
    protected float _targetZ;

    public float TargetZ
    {
        get
        {
            return _targetZ;
        }
        set
        {
            _targetZ = value;
        }
    }

    public override void Die()
    {
    }

    public override void Init(Vector3 pos)
    {
        _collected = false;
    }

    public override void Tick(float dt)
    {
    }

    protected override void OnCollider(Collider2D collision)
    {
        if (_collected)
        {
            return;
        }
        if (collision.CompareTag(Constant.TAG_PLAYER))
        {
            _collected = true;

            _cameraRotate = new CameraRotate(this, 2f);
            StartCoroutine(_cameraRotate);
            
            Singleton<SoundManager>.Instance.PlaySfx(SoundType.GotSpinner);
        }
    }

    protected override void OnReceiveDamage(float damage)
    {
    }

    public class CameraRotate : IEnumerator
    {
        public Spinner _spinner;

        private float _timer = 0;
        private float _duration;
        private Camera _camera;

        public CameraRotate(Spinner spinner, float duration)
        {
            _spinner = spinner;
            _duration = duration;
            _timer = 0;
            _camera = Camera.main;

            // A gap of more than 30 degrees doubles the time: with the camera at 0, a target of 90
            // and a duration of 2, the turn runs 4 seconds. Euler z reads 0 to 360, so a camera at
            // 350 with target 0 counts as a 350-degree gap.
            if (Mathf.Abs(_camera.transform.eulerAngles.z - _spinner.TargetZ) > 30f)
            {
                _duration = 2 * duration;
            }
        }

        private object _current;

        public object Current { get { return _current; } }

        public bool MoveNext()
        {
            if (_timer < _duration)
            {
                _timer += Time.deltaTime;
                // Lerps from the current rotation with t = timer/duration growing toward 1, so the
                // turn eases in and lands on the target once the timer reaches the duration.
                _camera.transform.rotation = Quaternion.Lerp(_camera.transform.rotation, Quaternion.Euler(0f, 0f, _spinner.TargetZ), _timer / _duration);
                _current = new WaitForEndOfFrame();
                return true;
            }
            else
            {
                // The despawn happens in the final MoveNext, so the spinner stays in place until
                // the turn ends.
                ObjectFactory.Despawn(_spinner.transform);
                return false;
            }
        }

        public void Reset()
        {
            _timer = 0;
        }


    }
}
