/*
 * Moves a player crocodile between three fixed lanes in response to taps or swipes, sliding and
 * tilting it over f_move_time. It collects coins it touches. When it hits a Damager, it tells the
 * current manager the job is complete and stops with a bounce. Init_AtStart restores the respawn
 * point and centre tilt, and Initilization starts the walk; gestures are ignored until both
 * m_enabled and b_work are set.
 */
using UnityEngine;
using System.Collections;

public class g12_Crocodile : TouchReceiver {
    public Camera m_Camera;
    public SpriteObjAnimation m_Animator;

    private Vector3 m_Resp_Point;
    public AnimationCurve m_HitCurve;

    public int i_Coin_taken;

    private bool b_work;

    public AudioClip a_Steps_sound;

    /// <summary>
    /// Lane x positions and matching tilts for the left, centre and right lanes. Lane checks
    /// compare position.x exactly with these values, which works because IMove ends by snapping to
    /// its target.
    /// </summary>
    public Vector3 v_X_range = new Vector3(-0.6f, 0f, 0.6f);
    public Vector3 v_Angle_range = new Vector3(-13, 0, 13);
    public float f_move_time = 0.1f;
    public float f_hit_time = 0.5f;

    public override void Init() {
        base.Init();
        m_Resp_Point = transf.position;
    }

    public override void Init_AtStart() {
        i_Coin_taken = 0;
        transf.position = m_Resp_Point;
        Obj.SetActive(true);
        m_Animator.StopAnimation();
        b_work = false;
        transf.rotation = Quaternion.Euler(new Vector3(0, 0, v_Angle_range.y));
    }

    public override void Initilization() {
        base.Initilization();
        m_enabled = true;
        m_Animator.PlayAnimation();
        b_work = true;
        SoundManager.insta.PlaySoundLoop(a_Steps_sound);
    }

    public override void OnGesture(CGesture gesture) {
        base.OnGesture(gesture);
        if (!m_InZone) {
            return;
        }
        if (!m_enabled || !b_work) {
            return;
        }
        if (gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe) {
            Vector3 _touchPos = m_Camera.ScreenToWorldPoint(gesture.startPoint);
            // A touch more than 0.2 units left or right of the crocodile moves it one lane that
            // way; at an outer lane, a push further out matches no branch. Example: at x 0, a tap
            // at world x 0.5 gives 0.5 > 0.2, so it moves to 0.6 tilted 13 degrees.
            if ((_touchPos.x - transf.position.x) < -0.2f) {
                if (transf.position.x == v_X_range.y) {
                    StartCoroutine(IMove(new Vector3(v_X_range.x, transf.position.y, transf.position.z),
                        Quaternion.Euler(new Vector3(0, 0, v_Angle_range.x))));
                } else if (transf.position.x == v_X_range.z) {
                    StartCoroutine(IMove(new Vector3(v_X_range.y, transf.position.y, transf.position.z),
                        Quaternion.Euler(new Vector3(0, 0, v_Angle_range.y))));
                }
            } else if ((_touchPos.x - transf.position.x) > 0.2f) {
                if (transf.position.x == v_X_range.y) {
                    StartCoroutine(IMove(new Vector3(v_X_range.z, transf.position.y, transf.position.z),
                        Quaternion.Euler(new Vector3(0, 0, v_Angle_range.z))));
                } else if (transf.position.x == v_X_range.x) {
                    StartCoroutine(IMove(new Vector3(v_X_range.y, transf.position.y, transf.position.z),
                        Quaternion.Euler(new Vector3(0, 0, v_Angle_range.y))));
                }
            }
        }
    }
    private IEnumerator IMove(Vector3 targetPos, Quaternion _targetAngle) {
        // Clearing m_enabled blocks new gestures until the move ends. t grows by deltaTime /
        // f_move_time, so the move lasts about f_move_time seconds, roughly 6 frames at 60 fps for
        // 0.1.
        m_enabled = false;
        Vector3 _pos1 = transf.position;
        Vector3 _pos2 = targetPos;
        Quaternion _rot1 = transf.rotation;
        Quaternion _rot2 = _targetAngle;
        for (float t = 0; t < 1f; t += Time.deltaTime / f_move_time) {
            transf.position = Vector3.Lerp(_pos1, _pos2, t);
            transf.rotation = Quaternion.Lerp(_rot1, _rot2, t);
            yield return null;
        }
        transf.position = _pos2;
        transf.rotation = _rot2;
        m_enabled = true;
    }

    private IEnumerator IHitted() {
        // Clearing b_work also stops trigger handling, so only the first hit counts. The y offset
        // follows m_HitCurve over f_hit_time, and the crocodile ends back where it was hit.
        m_enabled = false;
        b_work = false;
        Vector3 _pos1 = transf.position;
        Vector3 _pos2 = Vector3.zero;
        for (float t = 0; t < 1f; t += Time.deltaTime / f_hit_time) {
            _pos2.y = m_HitCurve.Evaluate(t);
            transf.position = _pos1 + _pos2;
            yield return null;
        }
        transf.position = _pos1;
        m_Animator.StopAnimation();
        SoundManager.insta.StopSoundLoop();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (!b_work) {
            return;
        }
        if (col.CompareTag("Damager")) {
            SoundManager.insta.PlaySound(ESound.s_Collision);
            Scene_Manager.insta.m_current_manager.JobComplite();
            // Stopping all coroutines first cancels any lane move in progress, which would
            // otherwise keep moving it and turn input back on.
            StopAllCoroutines();
            StartCoroutine("IHitted");
        } else if (col.CompareTag("Target")) {
            g1_Coin _coin = col.transform.GetComponent<g1_Coin>();
            // Only coins that are present and enabled are touched and counted.
            if (_coin != null && _coin.m_enabled) {
                _coin.Touched();
                i_Coin_taken += 1;
            }
        }
    }
}
