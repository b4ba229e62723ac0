/*
 * Holds a list of sprite renderers and a collect flag, and declares no methods.
 */
using UnityEngine;

[ExecuteInEditMode]
public class scr_sprite_layers : MonoBehaviour
{
    public UnityEngine.SpriteRenderer[] m_renders;
    public bool b_collect;
}
