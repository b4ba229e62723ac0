/*
 * Drags items with a touch: on touch start it moves itself to the touch point and parents a
 * takeable item under its own transform, and on each move it follows the finger, so the held item
 * follows too. On release it returns the item to its original parent, lets it start its own
 * return, and undoes the pick-up scale. Items that cannot be taken but accept gestures are stored
 * and receive every later gesture. Buttons under the touch are pressed too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region# Class TouchItemControl touching to any items

public class TouchItemControl : TouchReceiver
{
    #region Vars
    Camera m_Camera;
    RaycastHit2D hitInfo;
    public LayerMask m_ItemMask;
    [HideInInspector]
    public G_Following_Item _fol_Item;    // here send delayd item
    /// <summary>
    /// Once set, this item gets every gesture, of any phase, before the controller handles the
    /// phase.
    /// </summary>
    public G_Following_Item m_follow_Item;// here send following item
    Transform m_follow_Target;
    Vector3 m_item_Scale;                 // scale of the grabbed item before its pick-up growth
    #endregion
    #region Inited/Included/Disabled
    public override void Init()
    {
        base.Init();
        m_Camera = Camera.main;
    }

    #endregion
    #region Gestures  Start(All), Update(touch), End(Moved + Shake)
    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);

        if (m_follow_Item != null) m_follow_Item.OnGesture(gesture);

        if (gesture.phase == TouchPhase.Began)
        {
            ItemCatch(gesture.startPoint);
        }
        else if (gesture.phase == TouchPhase.Moved || gesture.phase == TouchPhase.Stationary)
        {
            // Moving the controller moves any parented item along with it; its z is kept so depth
            // does not change.
            Vector3 _pos = m_Camera.ScreenToWorldPoint(gesture.endPoint);
            _pos.z = transf.position.z;
            transf.position = _pos;
        }
        else if (gesture.phase == TouchPhase.Ended || gesture.phase == TouchPhase.Canceled)
        {
            ItemFree();
        }
    }
    #endregion

    #region TouchItem   
    void ItemCatch(Vector2 _point)
    {
        Vector3 _pos = m_Camera.ScreenToWorldPoint(_point);
        _pos.z = transf.position.z;
        transf.position = _pos;

        // A zero-direction 2D ray picks the collider at the touch point on m_ItemMask.
        hitInfo = Physics2D.Raycast(transf.position, Vector2.zero, 3.1f, m_ItemMask);
        if (hitInfo)
        {
            _fol_Item = hitInfo.collider.transform.GetComponent<G_Following_Item>();
            if (_fol_Item != null)
            {
                if (_fol_Item.b_mayTaken)
                {
                    m_follow_Target = hitInfo.collider.transform;
                    m_follow_Target.SetParent(transf);
                    _fol_Item.Taken();
                    // Started by name so that ItemFree can stop it with StopCoroutine by the same
                    // name.
                    StartCoroutine("IItemOffset", _fol_Item);
                }
                else if (_fol_Item.b_OnGesture && m_follow_Item == null)
                {
                    m_follow_Item = _fol_Item;
                    _fol_Item.ItemControllerTouched();
                }
            }

            // Buttons are checked on the same hit whether or not an item was found.
            ButtonBase _but = hitInfo.collider.transform.GetComponent<ButtonBase>();
            if (_but != null)
            {
                _but.ButtonPressed();
            }
        }
    }

    public void ItemFree()
    {
        // Stops the pick-up offset animation so it can no longer move an item that has already
        // been released; a previous item's shrink-back goes on.
        StopCoroutine("IItemOffset");
        // Only an item actually parented by ItemCatch is released; other touches end here.
        if (m_follow_Target != null)
        {
            if (_fol_Item != null)
            {
                // The item's own ItemFree runs first, so it can start its return before its parent
                // is reset.
                _fol_Item.ItemFree();
                _fol_Item.DefaultParent();
                StartCoroutine(IItemBackScale(_fol_Item));
            }

            m_follow_Target = null;
            _fol_Item = null;
        }
    }

    IEnumerator IItemOffset(G_Following_Item _item)
    {
        Vector3 _pos1 = _item.transf.localPosition;
        Vector3 _pos2 = _pos1 + _item.m_ItemOffset;

        // The pre-growth scale is stored in the shared field for IItemBackScale.
        Vector3 _scale1 = m_item_Scale = _item.transf.localScale;
        Vector3 _scale2 = _scale1 + _item.m_Item_ScaleOffset;
        // A zero scale offset skips scaling, so the item's scale is never touched.
        bool _doScale = _item.m_Item_ScaleOffset != Vector3.zero;

        // Lasts about 0.1 s; with a scale offset of (0.2, 0.2, 0), a (1, 1, 1) item grows to (1.2,
        // 1.2, 1).
        for (float t = 0; t < 1f; t += Time.deltaTime / 0.1f)
        {
            _item.transf.localPosition = Vector3.Lerp(_pos1, _pos2, t);
            if (_doScale) _item.transf.localScale = Vector3.Lerp(_scale1, _scale2, t);
            yield return null;
        }
        _item.transf.localPosition = _pos2;
        if (_doScale) _item.transf.localScale = _scale2;
    }

    /// <summary>
    /// Undoes the pick-up scale over about 0.1 s, back to the scale the item had when grabbed, also
    /// when the growth was cut short; the item's position is left to its own return routine.
    /// </summary>
    IEnumerator IItemBackScale(G_Following_Item _item)
    {
        Vector3 _scale1 = _item.transf.localScale;
        Vector3 _scale2 = m_item_Scale;
        bool _doScale = _item.m_Item_ScaleOffset != Vector3.zero;

        for (float t = 0; t < 1f; t += Time.deltaTime / 0.1f)
        {           
            if (_doScale) _item.transf.localScale = Vector3.Lerp(_scale1, _scale2, t);
            yield return null;
        }
        if (_doScale) _item.transf.localScale = _scale2;
    }

    #endregion# TouchItem
}
#endregion
