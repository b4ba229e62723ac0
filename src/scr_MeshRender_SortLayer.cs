using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class scr_MeshRender_SortLayer : GameObj_Base 
{
	public MeshRenderer	m_render;
	public int i_sort_order	= 15000;
	
	public override void Init ()
	{
		m_render.sortingLayerName 	= "Default";
		m_render.sortingOrder 		= i_sort_order;
	}
}
