/*
 * Runs the fruit-throwing round. A spawn timer ticked in LateUpdate calls SpawnFruit, which makes
 * one of two monkeys throw, alternating sides. On scheduled fruit counts, the same monkey throws
 * twice or a bird carries a fruit across. The throw interval shrinks toward v_Spawn_Time.x, and
 * the spacing of doubles and birds shrinks toward their y floors. Init pins leaves and bird points
 * to the screen anchors, Init_AtStart resets the counters, ActivateControl starts the timer, and
 * EndTouch stops it and leads to the final panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game_4_Managers : Game_Manager
{
    public g4_Elephant_Player m_Elephant;
    public Game_4_Fruits_Manager m_FruitManager;
    public Transform[] m_Leafs;
    public g4_Monkey[] m_Monkeys;
    /// <summary>
    /// x is the shortest interval between spawns, y the starting interval, and z the reduction
    /// after each spawn.
    /// </summary>
    public Vector3 v_Spawn_Time = new Vector3(0.5f, 3f, 0.025f);
    private float f_spawn_time;
    private CTimer t_Spawn = new CTimer();
    private int i_Fruit_Counter;
    private int i_Double_Counter;
    private float f_Double_Counter_Max;
    /// <summary>
    /// Counted in fruits: x is the starting gap between double throws, y the smallest gap, and z
    /// the reduction after each double.
    /// </summary>
    public Vector3 v_Double_Time = new Vector3(6f, 4f, 0.05f);
    /// <summary>
    /// Parity picks the next thrower: even means index 0, odd means index 1.
    /// </summary>
    private int i_Side_counter;
    private bool b_First;

    public g4_Bird[] m_Birds;
    public Transform[] m_Birds_points;
    private List<g4_Bird> m_birds_temp = new List<g4_Bird>();
    private int i_Bird_Counter;
    private float f_Bird_Counter_Max;
    /// <summary>
    /// Same scheme as v_Double_Time, applied to bird appearances.
    /// </summary>
    public Vector3 v_Bird_Time = new Vector3(6f, 4f, 0.05f);

    public override void Init()
    {
        base.Init();
        for (int i = 0; i < m_Leafs.Length; i++)
        {
            // Leaves at exactly x = 0 are left alone; the others move to their anchor's x with y
            // forced to -1.
            if (m_Leafs[i].position.x < 0f)
            {
                m_Leafs[i].position = new Vector3(Scene_Manager.insta.m_AnchorLeft.position.x, -1f, m_Leafs[i].position.z);
            }
            else if (m_Leafs[i].position.x > 0f)
            {
                m_Leafs[i].position = new Vector3(Scene_Manager.insta.m_AnchorRight.position.x, -1f, m_Leafs[i].position.z);
            }
        }
        //Birds
        for (int i = 0; i < m_Birds_points.Length; i++)
        {
            if (m_Birds_points[i].position.x < 0f)
            {
                // Points go to 1.2 times the anchor x. The z comes from the leaf with the same
                // index, so m_Leafs needs at least as many entries as m_Birds_points.
                m_Birds_points[i].position = new Vector3(Scene_Manager.insta.m_AnchorLeft.position.x * 1.2f, m_Birds_points[i].position.y, m_Leafs[i].position.z);
            }
            else if (m_Birds_points[i].position.x > 0f)
            {
                m_Birds_points[i].position = new Vector3(Scene_Manager.insta.m_AnchorRight.position.x * 1.2f, m_Birds_points[i].position.y, m_Leafs[i].position.z);
            }
        }
    }

    public override void Init_AtStart()
    {
        base.Init_AtStart();
        f_spawn_time = v_Spawn_Time.y;
        b_First = true;
        i_Fruit_Counter = 0;
        // The starting side is 0 or 1, each about half the time.
        i_Side_counter = Mathf.RoundToInt(Random.value);
        f_Double_Counter_Max = v_Double_Time.x;
        // With the default x of 6, the first double throw and the first bird both come on fruit 6.
        i_Double_Counter = (int)f_Double_Counter_Max;
        //Birds
        f_Bird_Counter_Max = v_Bird_Time.x;
        i_Bird_Counter = (int)f_Bird_Counter_Max;
        for (int i = 0; i < m_Birds.Length; i++)
        {
            m_Birds[i].Obj.SetActive(false);
        }
    }
    public override void ActivateControl()
    {
        m_Elephant.Initilization();
        f_spawn_time = v_Spawn_Time.y;
        // The first spawn comes 1 second after control starts; later waits use f_spawn_time, which
        // is reset here.
        t_Spawn.Start(1f);
    }

    /// <summary>
    /// Half a second after the first spawn, this puts the help finger's first point next to the
    /// first active fruit. The point sits 0.2 toward the centre, 0.2 lower and 1 nearer in z. If no
    /// fruit is active, the point keeps its old position and the finger still starts.
    /// </summary>
    private IEnumerator IHelp()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < m_FruitManager.m_Fruits.Length; i++)
        {
            if (m_FruitManager.m_Fruits[i].Obj.activeSelf)
            {
                float _X = m_FruitManager.m_Fruits[i].transf.position.x - Mathf.Sign(m_FruitManager.m_Fruits[i].transf.position.x) * 0.2f;
                m_Help_Fingers[0]._points[0].position = new Vector3(_X,
                    m_FruitManager.m_Fruits[i].transf.position.y - 0.2f, m_FruitManager.m_Fruits[i].transf.position.z - 1f);
                break;
            }
        }
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }



    void LateUpdate()
    {
        // When the timer reports expiry, it is restarted with the shrunken interval, so spawns
        // continue until EndTouch stops it.
        if (t_Spawn.active && t_Spawn.Update(Find.dt))
        {
            if (b_First)
            {
                StartCoroutine("IHelp");
                b_First = false;
            }
            SpawnFruit();
            // From 3 with a step of 0.025, the interval reaches the 0.5 floor after about 100
            // spawns.
            if (f_spawn_time > v_Spawn_Time.x)
            {
                f_spawn_time -= v_Spawn_Time.z;
            }
            t_Spawn.Start(f_spawn_time);
        }
    }

    private void SpawnFruit()
    {
        i_Fruit_Counter++;
        // The counters rise by one, so exact equality is enough. Worked defaults: the first double
        // is at fruit 6. The gap then drops to 5.95, which rounds to 6, so the next double is at
        // 12. Gaps keep shrinking by 0.05 until they are floored at 4.
        if (i_Fruit_Counter == i_Double_Counter)
        {
            f_Double_Counter_Max -= v_Double_Time.z;
            if (f_Double_Counter_Max < v_Double_Time.y)
            {
                f_Double_Counter_Max = v_Double_Time.y;
            }
            i_Double_Counter += Mathf.RoundToInt(f_Double_Counter_Max);

            // The side counter is not advanced here, so ISecondThrow throws from this same side
            // and then advances it.
            m_Monkeys[i_Side_counter % 2 == 0 ? 0 : 1].Spawn();
            StartCoroutine("ISecondThrow");
        }
        else
        {
            m_Monkeys[i_Side_counter % 2 == 0 ? 0 : 1].Spawn();
            i_Side_counter++;
        }

        //Birds
        if(i_Fruit_Counter == i_Bird_Counter)
        {
            f_Bird_Counter_Max -= v_Bird_Time.z;
            if (f_Bird_Counter_Max < v_Bird_Time.y)
            {
                f_Bird_Counter_Max = v_Bird_Time.y;
            }
            i_Bird_Counter += Mathf.RoundToInt(f_Bird_Counter_Max);

            SpawnBird();
        }
    }


    /// <summary>
    /// Picks a random hidden bird and randomly sets its direction by flipping the body's x scale
    /// and swapping its two path points. It then takes a free fruit from the pool and attaches it
    /// to the bird's fruit point. If no bird is free nothing happens; if no fruit is free, the
    /// direction may change but the bird does not spawn.
    /// </summary>
    private void SpawnBird()
    {
        m_birds_temp.Clear();
        for (int i = 0; i < m_Birds.Length; i++)
        {
            if(!m_Birds[i].Obj.activeSelf)
            {
                m_birds_temp.Add(m_Birds[i]);
            }
        }
        if(m_birds_temp.Count > 0)
        {
            int _ID = Mathf.RoundToInt(Random.value * (m_birds_temp.Count - 1));
            if (Random.value > 0.5f)
            {
                Vector3 _scale = m_birds_temp[_ID].m_Body.localScale;
                _scale.x = Mathf.Abs(_scale.x);
                m_birds_temp[_ID].m_Body.localScale = _scale;
                m_birds_temp[_ID].m_mover.m_Point1 = m_Birds_points[0];
                m_birds_temp[_ID].m_mover.m_Point2 = m_Birds_points[1];
            }
            else
            {
                Vector3 _scale = m_birds_temp[_ID].m_Body.localScale;
                _scale.x = Mathf.Abs(_scale.x) * -1;
                m_birds_temp[_ID].m_Body.localScale = _scale;
                m_birds_temp[_ID].m_mover.m_Point2 = m_Birds_points[0];
                m_birds_temp[_ID].m_mover.m_Point1 = m_Birds_points[1];
            }
            g4_Fruit _fruit = m_FruitManager.GetFruit();
            if(_fruit != null)
            {
                // The fruit is reparented under the bird and zeroed locally, so it moves with the
                // bird.
                _fruit.transf.SetParent(m_birds_temp[_ID].m_Fruit_point);
                _fruit.transf.localPosition = Vector3.zero;
                _fruit.transf.localRotation = Quaternion.identity;
                // The collider is disabled here; the fruit manager's Init_AtStart re-enables it.
                _fruit.m_Collider.enabled = false;
                _fruit.Obj.SetActive(true);
                m_birds_temp[_ID].m_Fruit = _fruit;

                m_birds_temp[_ID].Spawn();
            }
        }
    }

    IEnumerator ISecondThrow()
    {
        // The wait uses the first monkey's throw delay plus 0.1 s, whichever side throws.
        yield return new WaitForSeconds(m_Monkeys[0].f_Time_Throw + 0.1f);
        m_Monkeys[i_Side_counter % 2 == 0 ? 0 : 1].Spawn();
        i_Side_counter++;
    }

    /// <summary>
    /// Stops spawning and hides the back button. The delayed finish then blocks control, hides the
    /// elephant in dust after 0.25 s, and 1.5 s later hides any touch finger and opens the final
    /// panel with the elephant's coin count.
    /// </summary>
    public override void EndTouch()
    {
        t_Spawn.Stop();
        UI_Manager.insta.but_BackToMenu.GetAway();
        StartCoroutine("IDelayedFinish");
    }

    private IEnumerator IDelayedFinish()
    {
        Scene_Manager.insta.BlockControlCollider(true);
        yield return new WaitForSeconds(0.25f);
        Scene_Manager.insta.Animal_Dust_Hide(m_Elephant.transf.position, new Vector3(0f, 0.15f, -0.2f), m_Elephant.Obj, new Vector3(0.55f, 0.7f, 0.1f));
        yield return new WaitForSeconds(1.5f);
        if(Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf)
        {
            Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
        }
        Final_Panel_Manger.insta.StartPanel(this, m_Elephant.i_Coin_taken, true, m_JobCounter, 2, false, 0);
    }

    /// <summary>
    /// Only falldown_panel is handled. A false answer finishes the game, and a true one calls
    /// SwitchScene with this object as both arguments. Other strings are ignored.
    /// </summary>
    public override void Complite(string _string, bool _value)
    {
        if(_string == "falldown_panel")
        {
            if(!_value)
            {
                FinishGame();
            }
            else
            {
                Scene_Manager.insta.SwitchScene(this.gameObject, this.gameObject);
            }
        }
    }

    public override void FinishGame()
    {
        base.FinishGame();
        StartCoroutine(IFinishGame());
    }

    private IEnumerator IFinishGame()
    {
        yield return new WaitForSeconds(time_finish);
        BackButton();
    }

    public override void BackButton()
    {
        // The elephant is removed from input before the base back handling runs.
        InputClass.insta.RemoveController(m_Elephant);
        UI_Manager.insta.but_BackToMenu.GetAway();
        base.BackButton();
    }
}
