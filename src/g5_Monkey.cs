/*
 * A monkey that pops out of a bush. Spawn masks the bush and slides the monkey from the spawn
 * point to a random point, where it becomes touchable and raises the on-screen event. After
 * f_Visible_Time it laughs, slides back, unmasks the bush and hides. A touch cancels that: it
 * completes the job, then after 0.75 s the monkey runs sideways off screen and hides through
 * Complite.
 */
using UnityEngine;
using System.Collections;

public class g5_Monkey : GameObj_Base
{
    public Animator m_Animator;
    public Transform m_Body;
    private g5_Bush m_Bush;
    [HideInInspector]
    public Transform m_Resp_Point;
    public float f_Move_Time = 0.5f;
    public float f_Visible_Time = 0.5f;
    private WaitForSeconds w_Visible;
    public AudioClip a_Spawn_sound;
    public AudioClip a_Catch_sound_1;
    public AudioClip a_Catch_sound_2;
    public AudioClip a_Laugh;

    public override void Init()
    {
        base.Init();
        w_Visible = new WaitForSeconds(f_Visible_Time);
    }

    public void Spawn(g5_Bush _bush)
    {
        if (_bush == null)
            return;
        m_Bush = _bush;
        m_Bush.SetMask(true);
        transf.position = m_Bush.m_Spawn_Point.position;
        // Rounding favours the middle indices: with three points, 0, 1 and 2 come out about 25%,
        // 50% and 25%.
        int _ID = Mathf.RoundToInt(Random.value * (m_Bush.m_Resp_Points.Length - 1));
        m_Resp_Point = m_Bush.m_Resp_Points[_ID];
        // The monkey is not touchable while emerging; IMove enables it on arrival.
        m_enabled = false;
        Obj.SetActive(true);
        // For index 2 an unhide1 or unhide2 trigger is set; index 2 also reaches the else branch
        // for the flipped scale, but not for unhide3.
        if(_ID == 2)
        {
            m_Animator.SetTrigger(Random.value > 0.5f ? "unhide1" : "unhide2");
        }
        if(_ID == 1)
        {
            m_Body.transform.localScale = Vector3.one;
            m_Animator.SetTrigger("unhide3");
        }
        else
        {
            m_Body.transform.localScale = new Vector3(-1f, 1f, 1f);
            if(_ID != 2)
                m_Animator.SetTrigger("unhide3");
        }
        // Coroutines need an object that is active in the hierarchy, so movement starts only then.
        if(Obj.activeSelf && Obj.activeInHierarchy)
        {
            SoundManager.insta.PlaySound(a_Spawn_sound);
            StartCoroutine(IMove(true, m_Bush.m_Spawn_Point.position, m_Resp_Point.position, f_Move_Time));
        }
    }

    /// <summary>
    /// Moves linearly over _timer seconds, then snaps to the end point in case t overshoots. The
    /// run trigger fires only for hidden moves. A visible arrival enables touch and starts the
    /// visible countdown. A hidden arrival raises the off-screen event, then either hides directly
    /// or calls Complite, which does the same unmask and hide.
    /// </summary>
    IEnumerator IMove(bool _visible, Vector3 _pos1, Vector3 _pos2, float _timer, bool _disable = false)
    {
        if (!_visible)
        {
            m_Animator.SetTrigger("run");
        }
        float t = 0f;
        while (t < 1f)
        {
            transf.position = Vector3.Lerp(_pos1, _pos2, t);
            yield return null;
            t += Time.deltaTime / _timer;
        }
        transf.position = _pos2;
        if(_visible)
        {
            m_enabled = true;
            Scene_Manager.insta.m_current_manager.Event1_On_Screen();
            if (Obj.activeSelf && Obj.activeInHierarchy)
            {
                StartCoroutine("IVisible");
            }
        }
        else
        {
            Scene_Manager.insta.m_current_manager.Event2_Off_Screen();
            if(_disable)
            {
                m_Bush.SetMask(false);
                Obj.SetActive(false);
            }
            else
            {
                Complite();
            }
        }
    }

    IEnumerator IVisible()
    {
        yield return w_Visible;
        if (Obj.activeSelf && Obj.activeInHierarchy)
        {
            SoundManager.insta.PlaySound(a_Spawn_sound);
            SoundManager.insta.PlaySound(a_Laugh);
            StartCoroutine(IMove(false, m_Resp_Point.position, m_Bush.m_Spawn_Point.position, f_Move_Time, true));
        }
    }

    public override void Touched()
    {
        // Stopping all coroutines cancels the pending retreat before the hit sequence.
        StopAllCoroutines();
        m_Bush.Touched();
        m_enabled = false;
        if (Obj.activeSelf && Obj.activeInHierarchy)
        {
            StopCoroutine("IVisible");
            StartCoroutine("IHitted");
        }
    }

    IEnumerator IHitted()
    {
        SoundManager.insta.PlaySound(a_Catch_sound_1);
        m_Animator.SetTrigger("scared");
        Scene_Manager.insta.m_current_manager.JobComplite();
        yield return new WaitForSeconds(0.75f);
        // Runs 1.2 times the right anchor's x toward the monkey's own side. Example: anchor 3 and
        // monkey at x -1 give an offset of -3.6 and a body scale x of 1.
        float _X_offset = Mathf.Sign(transf.position.x) * Scene_Manager.insta.m_AnchorRight.position.x * 1.2f;
        if (_X_offset < 0f)
        {
            m_Body.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            m_Body.localScale = new Vector3(-1f, 1f, 1f);
        }
        if (Obj.activeSelf && Obj.activeInHierarchy)
        {
            SoundManager.insta.PlaySound(a_Catch_sound_2);
            StartCoroutine(IMove(false, m_Resp_Point.position, m_Resp_Point.position + new Vector3(_X_offset, 0f, 0f), 1.5f));
        }
    }

    public override void Complite()
    {
        m_Bush.SetMask(false);
        Obj.SetActive(false);
    }

    /// <summary>
    /// Only cancels running movement and timers; the monkey stays shown and the bush stays masked.
    /// </summary>
    public void DisableMe()
    {
        StopAllCoroutines();
    }
}
