/*
 * Frame-by-frame sprite animation driven by a CTimer. LateUpdate advances t_Delay by Find.dt, and
 * each time its Update returns true, StepAnimation moves the current C_Animation one frame and
 * restarts the timer. PlayAnimation selects the entry whose m_animName equals m_autostartAnim, and
 * the callback from AddCBFunc is sent whenever a step lands on the last frame. Init should run
 * first because it initialises every animation and builds the timer. While paused, the timer keeps
 * restarting without stepping, so playback resumes on the first tick after unpausing.
 */
using UnityEngine;

public class SpriteObjAnimation : GameObj_Base
{
    public EAnim m_autostartAnim;
    public bool m_autoPlay;
    public bool m_autodisable;
    bool b_last_frame_stop;

    [SerializeField]
    public C_Animation[] m_animations;
    int currentAnimation = 0;
    public bool m_forward = true;

    [HideInInspector]
    public EState m_state = EState.stop;
    public enum EState { stop = 0, play = 1, pause = 2 };

    CTimer t_Delay = new CTimer();

    // system
    MonoBehaviour m_Receiver;
    string m_Func;
    // system

    #region callback
    public void AddCBFunc(MonoBehaviour _receiver, string _func)
    {
        m_Receiver = _receiver;
        m_Func = _func;
    }
    public void RunCB()
    {
        if (m_Receiver != null)
        {
            // RequireReceiver makes Unity report an error if the receiver has no method of that
            // name.
            m_Receiver.SendMessage(m_Func, SendMessageOptions.RequireReceiver);
        }
    }
    public void ClearCB()
    {
        m_Receiver = null;
    }
    #endregion
    public override void Init()
    {
        base.Init();
        for (int i = 0; i < m_animations.Length; i++)
        {
            m_animations[i].Init();
        }

        // The first animation's m_frame_delay paces every animation, here and at each restart.
        t_Delay = new CTimer(m_animations[0].m_frame_delay, false);
    }
    public override void Init_AtStart()
    {
        base.Init_AtStart();

        b_last_frame_stop = false;

        m_state = EState.stop;

        if (m_autoPlay)
        {
            PlayAnimation();
        }
        else
        {
            // Shows only the first frame of the first animation and hides the rest; animation 0
            // needs at least one frame.
            m_animations[0].m_Frames[0].SetActive(true);

            if (m_animations[0].m_Frames.Length > 0)
            {
                for (int i = 1; i < m_animations[0].m_Frames.Length; i++)
                {
                    m_animations[0].m_Frames[i].SetActive(false);
                }
            }
        }
    }


    public void Pause(bool value)
    {
        if (!value)
        {
            // Pause only switches between play and pause; a stopped animation stays stopped.
            if (m_state == EState.pause)
                m_state = EState.play;
        }
        else if (value)
        {
            if (m_state == EState.play)
                m_state = EState.pause;
        }
    }

    public void StopAnimation()
    {
        StopAllCoroutines();
        // With the state at stop, StepAnimation neither steps nor restarts the timer, so playback
        // ends at the next tick.
        m_state = EState.stop;
    }
    public void StopAnimationLastFrame()
    {
        // The timer is not restarted after a step that lands on the last frame, so the animation
        // holds there.
        b_last_frame_stop = true;
    }

    public void PlayAnimation()
    {
        if (m_autostartAnim == EAnim.none)
            return;

        for (int i = 0; i < m_animations.Length; i++)
        {
            if (m_animations[i].m_animName == m_autostartAnim)
            {
                b_last_frame_stop = false;

                m_state = EState.play;

                currentAnimation = i;

                Obj.SetActive(true);

                m_animations[currentAnimation].Play(m_forward);
                t_Delay.Start(m_animations[0].m_frame_delay);

                break;
            }
        }
    }
    public void PlayAnimation(EAnim _anim)
    {
        m_autostartAnim = _anim;
        PlayAnimation();
    }

    void StepAnimation()
    {

        if (m_state == EState.play)
        {
            // When NextFrame returns false the timer is not restarted, so playback halts, and with
            // m_autodisable the object is deactivated.
            if (m_animations[currentAnimation].NextFrame())
            {
                if (m_animations[currentAnimation].b_last_Frame)
                    RunCB();

                if (!b_last_frame_stop || (b_last_frame_stop && !m_animations[currentAnimation].b_last_Frame))
                {
                    // The timer restarts only while the component is active and enabled; OnDisable
                    // stops it.
                    if (isActiveAndEnabled)
                    {
                        t_Delay.Start(m_animations[0].m_frame_delay);
                    }
                }
            }
            else
            {
                if (m_autodisable)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        if (m_state == EState.pause)
            t_Delay.Start(m_animations[0].m_frame_delay);
    }

    private void LateUpdate()
    {
        if (t_Delay.active)
        {
            if (t_Delay.Update(Find.dt))
            {
                StepAnimation();
            }
        }
    }

    private void OnDisable()
    {
        t_Delay.Stop();
    }

    public void SetColorForDefaultAnim(Color _color)
    {
        for (int i = 0; i < m_animations.Length; i++)
        {
            if (m_animations[i].m_animName == m_autostartAnim)
            {
                // The color goes to the current animation, once for each entry whose name matches
                // m_autostartAnim.
                m_animations[currentAnimation].SetColor(_color);
            }
        }
    }
}
