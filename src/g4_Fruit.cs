/*
 * Fruit that is thrown along X/Y animation curves or dropped along a Y curve, moving from its
 * start point each frame. Touching the "Player" tag bounces it once: it reverses direction if
 * needed and throws again faster and higher. Being cut hides it, reports JobComplite and spawns
 * its halves. Init saves the original parent so Drop and DisableMe can return the fruit to it.
 */
using System.Collections;
using UnityEngine;

public class g4_Fruit : GameObj_Base
{
    public Game_4_Fruits_Manager m_fruit_manager;
    public g4_Elephant_Player m_Elephant;
    public EFruit m_fruit_name;
    public Collider2D m_Collider;

    public AnimationCurve m_Throw_X;
    public Vector2 v_Trow_x_koef = new Vector2(1f, 1.1f);
    private float f_koef_X;
    private float f_koef_Y;
    public AnimationCurve m_Throw_Y;
    public AnimationCurve m_Drop_Y;
    public float f_Drop_Time = 2;
    private float f_Time;
    private float f_Torque;
    private float f_X_Side;
    private bool b_hitted;

    public AudioClip a_Fruit_Spawn;

    private Transform m_parent;
    public override void Init()
    { 
        base.Init();
        m_parent = transf.parent;
    }

    public void Spawn(Vector3 _pos, float _time, float _torque)
    {
        b_hitted = false;
        f_Time = _time;
        f_Torque = _torque;
        // A fruit at negative X is thrown toward +X and any other toward -X, so one at X 0 goes
        // left.
        f_X_Side = _pos.x < 0 ? 1 : -1;
        f_koef_X = Random.Range(v_Trow_x_koef.x, v_Trow_x_koef.y);
        f_koef_Y = 1;
        transf.position = _pos;
        m_Collider.enabled = true;
        Obj.SetActive(true);
        SoundManager.insta.PlaySound(a_Fruit_Spawn);
        StartCoroutine("ISpawn");
    }

    public IEnumerator ISpawn()
    {
        Vector3 pos1 = transf.position;
        // The rotation step is built once from f_Torque times Find.dt and applied every frame.
        Quaternion rot1 = Quaternion.Euler(new Vector3(0, 0, f_Torque * Find.dt));
        // t goes from 0 to 1 over f_Time seconds. The position is the start point plus the curve
        // values, with X scaled by side and f_koef_X and Y scaled by f_koef_Y.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / f_Time)
        {
            transf.position = pos1 + new Vector3(m_Throw_X.Evaluate(t) * f_X_Side * f_koef_X, m_Throw_Y.Evaluate(t) * f_koef_Y, 0);
            transf.rotation *= rot1;
            yield return null;
        }
        DisableMe();
    }

    public void Drop()
    {
        // The fruit is returned to the parent saved in Init before it falls.
        transf.SetParent(m_parent);
        b_hitted = false;
        f_koef_Y = 1;
        SoundManager.insta.PlaySound(a_Fruit_Spawn);
        StartCoroutine("IDrop");
    }

    public IEnumerator IDrop()
    {
        Vector3 pos1 = transf.position;
        bool _check = false;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / f_Drop_Time)
        {
            transf.position = pos1 + new Vector3(0, m_Drop_Y.Evaluate(t) * f_koef_Y, 0);
            if (!_check)
            {
                // The collider turns on once t passes 0.15, about 0.3 s into the fall with the
                // default f_Drop_Time of 2. _check makes this happen only once.
                if (t > 0.15f)
                {
                    m_Collider.enabled = true;
                    _check = true;
                }
            }
            yield return null;
        }
        DisableMe();
    }

    private void DisableMe()
    {
        transf.SetParent(m_parent);
        Obj.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // b_hitted stays true until the next Spawn or Drop, so a fruit bounces off the elephant
        // only once per throw.
        if (!b_hitted && col.CompareTag("Player"))
        {
            b_hitted = true;
            StopCoroutine("ISpawn");
            StopCoroutine("IDrop");
            g4_Elephant_Player _ep = col.GetComponent<g4_Elephant_Player>();
            if (_ep != null)
            {
                _ep.Touched();
            }
            // Mathf.Sign gives 1 at X 0 or above, so the fruit is always sent outward toward its
            // own side of the screen.
            if (f_X_Side != Mathf.Sign(transf.position.x))
            {
                f_X_Side *= -1;
            }
            f_Torque *= 1.25f;
            f_koef_X *= 1.25f;
            f_koef_Y = 1.25f;
            // For example, an f_Time of 2 becomes 1.6, and 1.5 would give 1.2, clamped up to 1.25.
            f_Time = Mathf.Clamp(f_Time / 1.25f, 1.25f, 10);
            StartCoroutine("ISpawn");
        }
    }

    public override void Touched()
    {
        // The halves are spawned at this fruit's position and rotation, matched by m_fruit_name.
        m_enabled = false;
        m_Collider.enabled = false;
        Scene_Manager.insta.m_current_manager.JobComplite();
        m_fruit_manager.SpawnHalfs(transf.position, transf.rotation, m_fruit_name);
        Obj.SetActive(false);
    }
}
