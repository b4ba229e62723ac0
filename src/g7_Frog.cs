/*
 * Player frog that jumps one row forward across the river lanes on a tap. OnGesture picks the
 * target lane from the tap's x and blocks input, and IJump moves the frog there. Placed then
 * checks for a coin and for what lies under the landing point: a solid or dotted leaf re-enables
 * input, and a newspaper or no leaf calls Sink. m_enabled gates input between jumps; b_Work makes
 * Sink run once, and Sink ends the round through JobComplite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class g7_Frog : TouchReceiver
{
    public Camera m_Camera;
    public Game_7_Generator m_Generator;
    public Transform m_Jump_Point;
    public AudioClip a_Jump;
    public AudioClip a_Frog_1;
    public AudioClip a_Frog_2;
    public AudioClip a_Water;

    public GameObject m_Idle_Body;
    public GameObject m_Jump_Body;
    private Transform m_Jump_Body_transf;
    public LayerMask m_LeafMask;
    public LayerMask m_CoinMask;
    public TimeScale m_Scaler;
    public float f_Time_Jump = 0.3f;
    public Obj_Shaker m_Shaker;
    public Local_move m_Mover;
    public SpriteObjAnimation m_Splash;

    g7_Obstacle m_Last_Leaf;
    public int i_Coin_taken;

    bool b_Work;

    public override void Init()
    {
        base.Init();
        m_Jump_Body_transf = m_Jump_Body.transform;
    }

    public override void Init_AtStart()
    {
        Obj.SetActive(true);
        m_Mover.Stop();
        m_Idle_Body.SetActive(true);
        m_Jump_Body.SetActive(false);
        m_Splash.Obj.SetActive(false);
        m_Last_Leaf = null;
        b_Work = false;
        i_Coin_taken = 0;
    }

    public override void Initilization()
    {
        base.Initilization();
        m_enabled = true;
        b_Work = true;
    }

    public void Spawn(Vector3 _pos)
    {
        m_Jump_Body_transf.localPosition = Vector3.zero;
        transf.position = _pos + m_Offset;
        transf.SetParent(m_Generator.m_RiverRoad);
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        if (!m_InZone || !m_enabled)
        {
            return;
        }

        if (gesture.type == CGesture.EType.tap)
        {
            // Taps are accepted only while the frog is below world y 0.45.
            if (transf.position.y < 0.45f)
            {
                // Input stays off until landing on a leaf turns it back on.
                m_enabled = false;
                Vector3 touchPoint = m_Camera.ScreenToWorldPoint(gesture.startPoint);

                float _next_x = 0;
                // A tap left of -0.3 targets the generator's left lane x, right of 0.3 the right
                // lane x, and otherwise x 0.
                if (touchPoint.x < -0.3f)
                {
                    _next_x = m_Generator.m_Offset.x;

                } else if (touchPoint.x > 0.3f)
                {
                    _next_x = m_Generator.m_Offset.z;
                }

                // Leaves the previous leaf so it no longer sinks the frog. The frog goes back
                // under the road, since a dotted leaf parents it to its shaker.
                if (m_Last_Leaf != null)
                {
                    m_Last_Leaf.m_Frog = null;
                    transf.SetParent(m_Generator.m_RiverRoad);
                }

                // Target is the chosen lane, one row (f_Y_delta) above the frog's current local y.
                m_Jump_Point.localPosition = new Vector3(_next_x, transf.localPosition.y + m_Generator.f_Y_delta, transf.localPosition.z);
                m_Scaler.StartScale();
                StartCoroutine("IJump");
            }
        }
    }

    IEnumerator IJump()
    {
        SoundManager.insta.PlaySound(a_Jump);
        m_Idle_Body.SetActive(false);
        m_Jump_Body.SetActive(true);
        Vector3 _dir = transf.position - m_Jump_Point.position;
        // Turns the jump body to face the target, adding 180 degrees when the target lies to the
        // right.
        float angle = Vector2.Angle(Mathf.Sign(_dir.x) * Vector2.up, new Vector2(_dir.x, _dir.y))
                    + (Mathf.Sign(_dir.x) == -1 ? 180 : 0);


        Quaternion rot1 = Quaternion.Euler(new Vector3(0, 0, -angle + 180f));
        m_Jump_Body_transf.rotation = rot1;

        Vector3 pos1 = transf.localPosition;

        // Jumps spanning more than 1 unit in x take twice as long.
        if (Mathf.Abs(transf.localPosition.x - m_Jump_Point.localPosition.x) > 1f)
        {
            m_Scaler.m_TimeScale = f_Time_Jump * 2f;
        } else {
            m_Scaler.m_TimeScale = f_Time_Jump;
        }

       
        for (float t = 0f; t < 1f; t += Time.deltaTime / m_Scaler.m_TimeScale)
        {
            transf.localPosition = Vector3.Lerp(pos1, m_Jump_Point.localPosition, t);
            yield return 0;
        }

        // The loop stops before t reaches 1, so the frog is snapped onto the target.
        transf.localPosition = m_Jump_Point.localPosition;
        Placed();
    }

    void Placed()
    {
        // Short upward ray of 0.2 starting 0.07 below the landing point; an enabled coin tagged
        // Damager is taken and counted.
        RaycastHit2D _hit = Physics2D.Raycast(m_Jump_Point.position - new Vector3(0, 0.07f, 0), Vector2.up, 0.2f, m_CoinMask);

        if (_hit && _hit.collider.CompareTag("Damager"))
        {
            g1_Coin _coin = _hit.collider.transform.GetComponent<g1_Coin>();
            if (_coin != null && _coin.m_enabled)
            {
                _coin.Touched();
                i_Coin_taken++;
            }
        }

        // A zero direction checks for a leaf-mask collider at the landing point itself.
        _hit = Physics2D.Raycast(m_Jump_Point.position, Vector2.zero, 3.1f, m_LeafMask);
        if (_hit)
        {
            if (_hit.collider.CompareTag("Target"))
            {
                m_Last_Leaf = _hit.collider.transform.GetComponent<g7_Obstacle>();

                if (m_Last_Leaf != null)
                {
                    m_Last_Leaf.Touched(this);

                    // A landed type other than leaf or newspaper neither sinks the frog nor
                    // re-enables input.
                    if (m_Last_Leaf.m_name == EG7Obstacle.leaf_solid || m_Last_Leaf.m_name == EG7Obstacle.leaf_dotted)
                    {
                        m_enabled = true;
                        m_Idle_Body.SetActive(true);
                        m_Jump_Body.SetActive(false);
                    }
                    else if (m_Last_Leaf.m_name == EG7Obstacle.newspapper)
                    {
                        Sink();
                    }
                } else
                {
                    Sink();
                }
            }
            else
            {
                Sink();
            }
        } else
        {
            Sink();
        }
    }

    public void Sink()
    {
        // Once only: the river, a fading dotted leaf and a landing can each sink the frog.
        if (!b_Work) return;
        b_Work = false;
        SoundManager.insta.PlaySound(a_Water);
        transf.SetParent(m_Generator.m_RiverRoad);
        m_enabled = false;
        m_Splash.transf.position = transf.position;
        m_Splash.PlayAnimation();
        // Pushed 2 units back in z.
        transf.localPosition += new Vector3(0, 0, 2f);

        // If the frog sinks while idle, the jump body is shown unrotated.
        if (!m_Jump_Body.activeSelf)
        {
            m_Jump_Body_transf.rotation = Quaternion.identity;
            m_Idle_Body.SetActive(false);
            m_Jump_Body.SetActive(true);
        }

        m_Shaker.Play();
        Scene_Manager.insta.m_current_manager.JobComplite();
        StartCoroutine("IMover");
    }

    IEnumerator IMover()
    {
        // Waits for the shake counter plus one times the shake time before the mover starts.
        yield return new WaitForSeconds(m_Shaker.f_ShakeTime * (m_Shaker.i_TargetShakeCounter + 1));
        m_Mover.Spawn();
    }

    void LateUpdate()
    {
        if (b_Work)
        {
            // Sinks the frog once the river carries it below y -0.9; Sink clears b_Work so it
            // happens only once.
            if (transf.position.y < -0.9f)
            {
                Sink();
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(m_Jump_Point.transform.position, 0.05f);
    }
}
