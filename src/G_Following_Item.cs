/*
 * Base for draggable game items: it computes an off-screen spawn point and an on-screen rest point
 * from the left or right screen anchor, and moves the item between them with coroutines. A touch
 * controller grabs items whose b_mayTaken is set and calls Taken and ItemFree; ItemFree sends the
 * item back to its rest point. Arrival on and departure from the screen are reported to the
 * scene's current game manager. Verify tests by a 2D raycast whether a point lies on a tagged
 * target of the needed type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class G_Following_Item : GameObj_Base
{
    #region# Calling Help Measures and Scripts
    public CFingerPrms[] m_Help_Fingers;
    public GameObject m_Help_Obj;
    public SinColorBlinker[] m_Help_Blinker;
    #endregion# Calling Help Measures and Scripts

    #region# Base
    public AudioClip a_Work_Sound;
    /// <summary>
    /// Off-screen point that the item slides in from and back out to.
    /// </summary>
    protected Vector3 m_Spawn_Point;    // Start point to move on Screen and back out from Screen
    protected bool b_followed;          // Flag to identificate during Routine getback
    /// <summary>
    /// Rest point the item returns to after being dropped; NewRespPoint can replace it.
    /// </summary>
    protected Vector3 m_Resp_Point;     // Respavn point
    public bool b_Follow_rotation;      // flags to change rotation while follow 
    protected Quaternion q_StartRotation;
    protected Collider2D m_col;         // to activate/deactivat collider. Default - schud that deactivated
    public bool b_mayTaken;             // Flag when ablw to be taken
    public bool b_OnGesture;
    [HideInInspector]
    public bool b_OnScreen;

    /// <summary>
    /// Added to the item's local position while it is held, so the default lifts it slightly left
    /// and up and 2 units toward negative z.
    /// </summary>
    public Vector3 m_ItemOffset = new Vector3(-0.05f, 0.05f, -2);  //Offsets when mouseButtonDown and when mouseButtonUp
    public Vector3 m_Item_ScaleOffset = Vector3.zero; // item scale to mouse taken position
    protected Transform m_parent; // Start Parent
    #endregion# Base

    #region# Raycast & CheckTarget
    public LayerMask m_RayMask;            // to Raycast
    protected RaycastHit2D hitInfo;          // checking target
    protected scr_Target_Marker m_target;    // to get target type and name
    #endregion# Raycast & CheckTarget

    #region# Item Go to RespavnPoint Pillow
    public bool b_Follow_to_resp = true;    // Flag to be back to Start Point
    /// <summary>
    /// Seconds per unit of distance, so a 2-unit return at 0.35 takes 0.7 s.
    /// </summary>
    public float f_follow_ToResp_speed = 0.35f; // speed (magnitude in seconds) for destination
    #endregion# Item Go to RespavnPoint

    #region# Movin On/Off Screen
    /// <summary>
    /// Also seconds per unit of distance; Init scales it by the screen's aspect ratio.
    /// </summary>
    public float f_Activated_speed = 1f;
    #endregion# Movin On/Off Screen

    #region# Item Target
    public ETarget e_NeedTarget;            // Any type
    public int i_Need_Jobs_Counter;// used when item may be activated Gestured more the 1 times like for sieve in game 15   #dish
    #endregion# Item Target

    #region# Inited

    public override void Init()
    {
        base.Init();

        m_col = GetComponent<Collider2D>();
        m_parent = transf.parent;
        q_StartRotation = transf.rotation;
        float _x = 0;
        // An item placed right of its parent's origin uses the right anchor, any other uses the
        // left one.
        if (transf.localPosition.x > 0)
            _x = Scene_Manager.insta.m_AnchorRight.position.x;
        else
            _x = Scene_Manager.insta.m_AnchorLeft.position.x;
        // Spawn x takes m_Offset.x and rest x takes m_Offset.y from the same anchor, while y and z
        // stay as placed.
        m_Spawn_Point = new Vector3(_x + m_Offset.x, transf.position.y, transf.position.z);
        m_Resp_Point = new Vector3(_x + m_Offset.y, transf.position.y, transf.position.z);

        float min = 1.77875f; float cur = (float)Screen.width / (float)Screen.height;
        // At an aspect of 1.77875 the factor is 1; on a 4:3 screen (1.333) it is about 1.33, so
        // moves last longer, and on wider screens shorter.
        f_Activated_speed *= min / cur;
    }

    public override void Init_AtStart()
    {
        base.Init_AtStart();
        m_enabled = false;
        b_mayTaken = false;
        b_followed = false;
        b_OnScreen = false;
        EnableCollider(false);
    }

    public virtual void Activate()
    {
        EnableCollider(true);
        b_mayTaken = true;
    }

    public virtual void DeActivate()
    {
        EnableCollider(false);
        b_mayTaken = false;
    }

    public void EnableCollider(bool value)
    {
        if(m_col != null) m_col.enabled = value;
    }
    #endregion# Init

    #region# Events

    #region# Used Defaut Parent
    public void DefaultParent()
    {
        transf.SetParent(m_parent);
    }
    #endregion# Used Defaut Parent

    #region# RESPAVN POINT

    #region# New Point
    /// <summary>
    ///   for example, when item collid with bottle then can get another Respavn Point
    /// </summary>
    public void NewRespPoint(Vector3 _tpos)
    {
        m_Resp_Point = _tpos;
    }
    #endregion# New Point

    #region# When Taken
    public virtual void Taken()
    {
               
    }
    #endregion# When taken

    #region# When set against Screen Controller
    public virtual void ItemControllerTouched()
    {

    }
    #endregion# When Output Ray to CController

    #region# When Putted down from Game_Controller.m_Touch 
    public virtual void ItemFree()
    {
        // GetBack to Respavn Point
        if (b_Follow_to_resp)
        {
            // Returns are skipped entirely when b_Follow_to_resp is off, leaving the item where it
            // was dropped.
            StartCoroutine(I_FollowToRespPoint());
        }
    }

    public IEnumerator I_FollowToRespPoint()
    {
        b_followed = true;
        // The collider is off during the return so the item cannot be grabbed mid-flight.
        EnableCollider(false);
        Vector3 pos1 = transf.position;
        // The current z is kept during the move; the full rest point, its z included, is only
        // applied at the end.
        Vector3 pos2 = new Vector3(m_Resp_Point.x, m_Resp_Point.y, pos1.z);
        Quaternion rot1 = transf.rotation; 
        Quaternion rot2 = q_StartRotation;
        float _time = (pos1 - pos2).magnitude * f_follow_ToResp_speed;
        // Elapsed time is normalised by the duration; with zero distance the duration is 0, t
        // becomes infinity after one frame and the loop ends.
        for (float t = 0; t < 1f; t += Time.deltaTime / _time)
        {
            transf.position = Vector3.Lerp(pos1, pos2, t);
            if (b_Follow_rotation) transf.rotation = Quaternion.Lerp(rot1, rot2, t);
            yield return null;
        }
        transf.position = m_Resp_Point;
        if (b_Follow_rotation) transf.rotation = rot2;
        EnableCollider(true);
        On_Resp();
        b_followed = false;
    }

    public virtual void On_Resp() { }
    #endregion# when putted down
    #endregion# RESPAVN POINT

    #region# Moving On/Off Screen
    #region# Call from Game_Manager
    public virtual void Item_Move_On_Screen()
    {
        // The object is activated first because a coroutine cannot be started on an inactive
        // GameObject.
        Obj.SetActive(true);
        StartCoroutine(I_Item_Move_On_Screen());
    }

    public virtual void Item_Move_Off_Screen()
    {
        StartCoroutine(I_Item_Move_Off_Screen());
    }
    private IEnumerator I_Item_Move_On_Screen()
    {
        EnableCollider(false);  
        b_mayTaken = false;
        Vector3 pos1 = m_Spawn_Point;
        Vector3 pos2 = m_Resp_Point;
        float _time = (pos1 - pos2).magnitude * f_Activated_speed;
        for (float t = 0; t < 1f; t += Time.deltaTime / _time)
        {
            transf.position = Vector3.Lerp(pos1, pos2, t);
            yield return null;
        }
        transf.position = pos2;
        EnableCollider(true);
        b_mayTaken = true;
        // Collider and b_mayTaken are only restored after the item has reached its rest point.
        On_Screen();
    }
    public virtual void On_Screen()
    {
        b_OnScreen = true;
        Scene_Manager.insta.m_current_manager.Event1_On_Screen();
    }

    private IEnumerator I_Item_Move_Off_Screen()
    {
        EnableCollider(false);
        b_mayTaken = false;
        Vector3 pos1 = transf.position;
        // The item leaves along x only, keeping its current height and depth.
        Vector3 pos2 = new Vector3(m_Spawn_Point.x, pos1.y, pos1.z);
        float _time = (pos1 - pos2).magnitude * f_Activated_speed;
        for (float t = 0; t < 1f; t += Time.deltaTime / _time)
        {
            transf.position = Vector3.Lerp(pos1, pos2, t);
            yield return null;
        }
        transf.position = m_Spawn_Point;
        // The manager is told before the object is deactivated.
        Off_Screen();
        Obj.SetActive(false);
    }
    public virtual void Off_Screen()
    {
        b_OnScreen = false;
        Scene_Manager.insta.m_current_manager.Event2_Off_Screen();
    }
    #endregion# Call from Game_Manager
    #endregion# Moving On/Off Screen

    #region# Verification
    public virtual bool Verify(Vector3 _ver_Point)
    {
        bool _YES = false;
        // A zero direction makes the ray test only the point itself, so it hits a collider that
        // contains the point.
        hitInfo = Physics2D.Raycast(_ver_Point, Vector2.zero, 3.1f, m_RayMask);
        if (hitInfo)
        {
            if (hitInfo.collider.CompareTag("Target"))
            {
                // m_target is kept even when its type does not match.
                m_target = hitInfo.collider.transform.GetComponent<scr_Target_Marker>();
                if (m_target != null && m_target.e_Target == e_NeedTarget)
                {
                    _YES = true;
                }
            }
        }
        return _YES;
    }

    public virtual bool Verify(Vector3 _ver_Point, LayerMask _mask, ETarget _target)
    {
        bool _YES = false;
        hitInfo = Physics2D.Raycast(_ver_Point, Vector2.zero, 3.1f, _mask);
        if (hitInfo)
        {
            if (hitInfo.collider.CompareTag("Target"))
            {
                m_target = hitInfo.collider.transform.GetComponent<scr_Target_Marker>();
                if (m_target != null && m_target.e_Target == _target)
                {
                    _YES = true;
                }
            }
        }
        return _YES;
    }
    #endregion# Verification

    #region# Move TO Target Position with Controller (for example. On Target_Board)
    public IEnumerator I_Item_Move_To_Target_Position(Vector3 _pos2, float _timeMove, Quaternion _rotation)
    {
        EnableCollider(false);
        b_mayTaken = false;
        Vector3 pos1 = transf.position;
        Vector3 pos2 = new Vector3(_pos2.x, _pos2.y, pos1.z);
        Quaternion rot1 = transf.rotation;
        Quaternion rot2 = _rotation;
        // A _timeMove of 0 falls back to f_follow_ToResp_speed as the seconds per unit.
        float _time = (pos1 - pos2).magnitude * (_timeMove == 0 ? f_follow_ToResp_speed : _timeMove);
        for (float t = 0; t < 1f; t += Time.deltaTime / _time)
        {
            transf.position = Vector3.Lerp(pos1, pos2, t);
            transf.rotation = Quaternion.Lerp(rot1, rot2, t);
            yield return null;
        }
        transf.position = pos2;
        transf.rotation = rot2;
        // The collider and b_mayTaken stay off after arrival; this routine does not restore them.
        On_Target_Position();
    }

    public virtual void On_Target_Position() { }
    #endregion# Move To Target Position with Controller
    #endregion# Events

    
    #region# Gestures
    /// <summary>
    /// ducked on touch controller
    /// </summary>
    /// <param name="gesture"></param>
    public virtual void OnGesture(CGesture gesture)
    {
                
    }
    #endregion# Gestures

    #region Work
    public virtual void WorkSetup()
    { }//for onOffScreen with help objects recovering

    public virtual void WorkSetup(bool value)
    { }//for onOffScreen with help objects reactivating 

    public virtual void WorkComplite()
    { }//for onOffScreen with help objects recovering

    #endregion Work
}
