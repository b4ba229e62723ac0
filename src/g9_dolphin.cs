/*
 * Moves the dolphin up and down. Init_AtStart holds it with gravity off, Initilization turns
 * gravity on, and each tap or swipe in its zone adds an upward impulse. LateUpdate keeps its
 * height and vertical speed within v_Jump_Y_Limit. Touching a Damager starts a collision sequence
 * that ends the game through the current manager. Touching an enabled coin adds to i_Coin_taken,
 * which the manager shows on the final panel.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Game_9, скрипт дельфина
/// </summary>
public class g9_dolphin : TouchReceiver
{
    // Name // скрипт дельфина
    // Function // Управляет движением дельфина: проверка столкновений, механика.

    public float f_RigGravity = 0.15f;
    public float f_JumpForce = 0.5f;
    public Vector2 v_Jump_Y_Limit = new Vector2(-1f, 1f); // лимиты подпрыга
    public Game_9_Manager m_master_manager;
    public AnimationCurve m_X_kick_curve;

    public SpriteObjAnimation m_Animator;
    public Transform m_Body;
    public Rigidbody2D m_Rig;
    bool b_Playing;
    public int i_Coin_taken;
    public LayerMask m_PlatformMask;

    public AudioClip a_SwimUp, a_Roar;

    // запуск в начале игры
    public override void Init_AtStart()
    {
        // X is frozen so that only vertical forces move the dolphin.
        m_Rig.constraints = RigidbodyConstraints2D.FreezePositionX| RigidbodyConstraints2D.FreezeRotation;
        m_Rig.gravityScale = 0f;
        i_Coin_taken = 0;
    }

    public override void Initilization()
    {
        base.Initilization();
        m_enabled = true;
        b_Playing = true;
        m_Rig.gravityScale = f_RigGravity;
    }
    /// <summary>
    /// Обработка клика мышки
    /// </summary>
    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);

        if (!m_InZone || !m_enabled || !b_Playing) return;

        if (gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe)
        {
            SoundManager.insta.PlaySound(a_SwimUp);
            m_Rig.AddForce(Vector2.up * f_JumpForce, ForceMode2D.Impulse);
        }
    }

    /// <summary>
    /// Проверка верха и низа
    /// </summary>
    void LateUpdate()
    {
        if (!b_Playing) return;

        // Outside the limits, motion stops and y is set 0.001 inside them, so the next frame does
        // not trip this check again.
        if (transf.position.y > v_Jump_Y_Limit.y || transf.position.y < v_Jump_Y_Limit.x)
        {
            m_Rig.velocity = new Vector2(0f, 0f);
            transf.position = new Vector3(transf.position.x,
                Mathf.Clamp(transf.position.y, v_Jump_Y_Limit.x+0.001f, v_Jump_Y_Limit.y-0.001f),
                transf.position.z);
        }
        // The same limits also bound vertical speed: with (-1, 1), the speed stays between -1 and
        // 1.
        m_Rig.velocity = new Vector2(0f, Mathf.Clamp(m_Rig.velocity.y, v_Jump_Y_Limit.x, v_Jump_Y_Limit.y));
    }

    /// <summary>
    /// Проверка взятия объектов
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!b_Playing) return;

        // столкновение с препятствием
        if (col.CompareTag("Damager") && Obj.activeSelf)
        {
            StartCoroutine("ISlowDown");
        }
        // взятие монет
        if (col.CompareTag("Target"))
        {
            g1_Coin _coin = col.transform.GetComponent<g1_Coin>();
            if (_coin != null && _coin.m_enabled)
            {
                _coin.Touched();
                i_Coin_taken++;
            }
        }

    }

    /// <summary>
    /// корутина замедления
    /// </summary>
    IEnumerator ISlowDown()
    {
        SoundManager.insta.PlaySound(ESound.s_Collision);
        SoundManager.insta.PlaySound(a_Roar);
        // Play stops first, so later triggers are ignored; then the current manager ends the game.
        b_Playing = false;
        Scene_Manager.insta.m_current_manager.JobComplite();
        m_enabled = false;
        m_Rig.constraints = RigidbodyConstraints2D.FreezeRotation;
        // X is unfrozen so the leftward impulse can push the dolphin back.
        m_Rig.AddForce(Vector2.left * f_JumpForce*0.25f, ForceMode2D.Impulse);

        float t = 0f;
        while (t < 1)
        {
            Vector3 _kick_offset = new Vector3(m_X_kick_curve.Evaluate(t), 0f, 0f);
            m_master_manager.m_Road_Speed = -_kick_offset;
            yield return null;
            // t goes from 0 to 1 in about 0.5 s, and each frame sets the road speed to the negated
            // curve value at t.
            t += Time.deltaTime / 0.5f;
        }
        // After 2 more seconds, gravity and velocity are cleared.
        yield return new WaitForSeconds(2f);
        Stopped();
    }

    void OnDisable()
    {
        b_Playing = false;
    }

    public void Stopped()
    {
        m_Rig.gravityScale = 0f;
        m_Rig.velocity = Vector2.zero;
    }
}
