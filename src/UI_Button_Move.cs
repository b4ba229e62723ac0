/*
 * Slides a button between an on-screen local position and an off-screen one along X or Y. Init
 * records the placed position; Init_AtStart then rebuilds both positions from scene anchors plus
 * m_Offset and converts them to local space. GetOn and GetAway drive the moves along a curve, play
 * sounds and turn the collider off while the button is away. Both rely on an exact comparison with
 * the on-screen position to decide whether to move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Button_Move : GameObj_Base {

    public bool b_startAtEndPos = false;
    /// <summary>
    /// screenPos is the resting place on screen, endPos the hidden one; both hold local positions
    /// after Init_AtStart.
    /// </summary>
    Vector3 screenPos;
    Vector3 endPos;
    public float f_startDelay = 1f;
    /// <summary>
    /// x is the duration of the move on, y of the move away.
    /// </summary>
    public Vector2 f_MoveTime = new Vector2(1f, 0.5F);
    public bool b_X = false;
    public bool b_Y = false;
    /// <summary>
    /// Signed distance from the hidden to the on-screen position, recomputed in Init_AtStart.
    /// </summary>
    public float f_dir = 1;
    public AnimationCurve anim_curve;
    public float f_time_moveOn_snd = 0.85f;
    public ESound a_On_sound = ESound.s_SideButton_On;
    public ESound a_Off_sound = ESound.s_SideButton_Off;

    public AudioClip a_On_sound_2;
    public AudioClip a_Off_sound_2;

    Collider m_col;
    bool b_snd_moveOn = false;

    public override void Init()
    {
        // Without this, a second call would overwrite screenPos with wherever the button is at
        // that moment.
        if (m_inited) return;
        base.Init();
        screenPos = transf.position;
        m_col = GetComponent<Collider>();
    }

    override public void Init_AtStart()
    {
        base.Init_AtStart();
        if (b_X)
        {
            // m_Offset.x places the hidden spot and m_Offset.y the on-screen spot, relative to the
            // anchor; e.g. left anchor at -5 with (-2, 1) gives hidden -7, on-screen -4, f_dir 3.
            if (m_Offset.x < 0)
            {
                endPos = new Vector3(Scene_Manager.insta.m_AnchorLeft.position.x + m_Offset.x, screenPos.y, screenPos.z);
                screenPos = new Vector3(Scene_Manager.insta.m_AnchorLeft.position.x + m_Offset.y, screenPos.y, screenPos.z);
                f_dir = screenPos.x - endPos.x;
            }
            else if (m_Offset.x > 0)
            {
                endPos = new Vector3(Scene_Manager.insta.m_AnchorRight.position.x + m_Offset.x, screenPos.y, screenPos.z);
                screenPos = new Vector3(Scene_Manager.insta.m_AnchorRight.position.x + m_Offset.y, screenPos.y, screenPos.z);
                f_dir = screenPos.x - endPos.x;
            }
        }
        if (b_Y)
        {
            if (m_Offset.x > 0)
            {
                endPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.x, screenPos.z);
                screenPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.y, screenPos.z);
                f_dir = screenPos.y - endPos.y;
            }
            else if (m_Offset.x < 0)
            {
                // Negative offsets on Y are shifted a further 2 units down from the top anchor.
                endPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.x - 2f, screenPos.z);
                screenPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.y - 2f, screenPos.z);

                f_dir = screenPos.y - endPos.y;
            }
        }
        // Placing the transform in world space and reading localPosition converts each point to
        // local; the button ends at its on-screen place.
        transf.position = endPos;
        endPos = transf.localPosition;
        transf.position = screenPos;
        screenPos = transf.localPosition;
        // Starting hidden also disables the collider, so the hidden button cannot be tapped.
        if (b_startAtEndPos) AtEndPos();
    }

    public void AtEndPos() 
    {
        transf.localPosition = endPos;
        if (m_col != null) m_col.enabled = false;
    }

    public void GetOn()
    {
        // Moves on only when away and active in the hierarchy, since a coroutine cannot start
        // otherwise.
        if (!OnScreen() && Obj.activeInHierarchy)
            StartCoroutine(IMoveOn());
    }

    IEnumerator IMoveOn()
    {
        transf.localPosition = endPos;
        b_snd_moveOn = false;
        yield return new WaitForSeconds(f_startDelay);        
        for (float t = 0; t < 1; )
        {
            // Offsets from the hidden point by curve value times f_dir, so a curve running from 0
            // to 1 ends at the on-screen place.
            if(b_X)
                transf.localPosition = endPos + new Vector3(anim_curve.Evaluate(t) * f_dir, 0, 0);
            else if (b_Y)
                transf.localPosition = endPos + new Vector3(0, anim_curve.Evaluate(t) * f_dir, 0);

            // The sound plays once, when progress passes the threshold, e.g. 0.85 of a 1 s move;
            // s_None falls back to the clip.
            if (!b_snd_moveOn && t >= f_time_moveOn_snd)
            {
                b_snd_moveOn = true;
                if (a_On_sound != ESound.s_None) SoundManager.insta.PlaySound(a_On_sound);
                else SoundManager.insta.PlaySound(a_On_sound_2);
            }
            yield return null;
            t += Time.deltaTime / f_MoveTime.x; 
        }
        // Snaps onto the exact on-screen position so OnScreen becomes true, then allows taps
        // again.
        transf.localPosition = screenPos;
        if (m_col != null) m_col.enabled = true;
    }

    public void GetAway()
    {
        if (!Obj.activeSelf) return;
        // During a move on the position is not yet screenPos, so GetAway does nothing until it
        // arrives.
        if (OnScreen()) StartCoroutine(IMoveAway());
    }

    IEnumerator IMoveAway()
    {
        // Taps are blocked from the start, including during the delay.
        if (m_col != null) m_col.enabled = false;
        transf.localPosition = screenPos;
        yield return new WaitForSeconds(f_startDelay);
        if (a_Off_sound != ESound.s_None) SoundManager.insta.PlaySound(a_Off_sound);
        else SoundManager.insta.PlaySound(a_Off_sound_2);
        for (float t = 0; t < 1; )
        {
            if (b_X)
                transf.localPosition = screenPos + new Vector3(anim_curve.Evaluate(t) * -f_dir, 0, 0);
            else if (b_Y)
                transf.localPosition = screenPos + new Vector3(0, anim_curve.Evaluate(t) * -f_dir, 0);
            
            yield return null;
            t += Time.deltaTime / f_MoveTime.y;
        }
        transf.localPosition = endPos;
    }

    public bool OnScreen()
    {
        return transf.localPosition == screenPos;
    }
}
