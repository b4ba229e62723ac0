/*
 * Base for the game's objects: caches its GameObject and Transform once and declares the virtual
 * hooks that subclasses override and managers call.
 */
using UnityEngine;

public class GameObj_Base : MonoBehaviour {

    [HideInInspector]
    public GameObject Obj;
    [HideInInspector]
    public Transform transf;
    public Vector3 m_Offset;

    protected bool m_inited = false;
    public bool m_enabled = false;

    /// <summary>
    /// The m_inited guard makes the caching and the reset of m_enabled happen only on the first
    /// call, so later calls are harmless.
    /// </summary>
    public virtual void Init()
    {
        if (!m_inited)
        {
            Obj = this.gameObject;
            transf = this.transform;
            m_inited = true;
            m_enabled = false;
        }
    }

    public virtual void Init_AtStart() {}

    public virtual void Spawn() { }

    public virtual void Spawn(Vector2 _pos) 
    {
		
    }

    public virtual void Touched()
    {

    }

    public virtual void Complite()
    { 
    }

    public virtual void Complite(int _value)
    {
    }
}
