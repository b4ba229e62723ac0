/*
 * Holds the hand-placed waypoint routes visitors walk along and draws them in the editor. Each
 * CVisitorNode pairs an entry transform with an ordered list of points, and Visitors_Manager gives
 * those two to each visitor it spawns, handing nodes out in turn. At Init, the points listed in
 * m_BeforeScreenPoints are moved out past the screen anchor on their side. Gizmo drawing covers
 * only nodes whose _node object is active.
 */
using UnityEngine;

/// <summary>
/// One route: _first_points is where a visitor enters, and _points is the path after it. Only
/// _node.activeSelf decides whether the route is drawn.
/// </summary>
[System.Serializable]
public class CVisitorNode {
	public GameObject	_node;
	public Transform	_first_points;
	public Transform[]	_points;
}

public class Visitors_Nodes : GameObj_Base {

	public Transform[]	m_All_Points;

	public CVisitorNode[]	m_Nodes;

	public Transform[]	m_BeforeScreenPoints;
	public Transform[]	m_Home_Points;

	void	OnDrawGizmosSelected() {
		if (m_All_Points.Length > 0) {
			Gizmos.color = Color.green;
			for (int a = 0; a < m_All_Points.Length; a++) 
				Gizmos.DrawWireSphere(m_All_Points[a].position, .025f);
		}

		if (m_Nodes.Length == 0)
			return;

		for (int b = 0; b < m_Nodes.Length; b++) {
			Gizmos.color = Color.cyan;
			for (int c = 0; c < m_Nodes[b]._points.Length - 1; c++) {
				// Each node's lines are shifted by 0.01 * b on every axis, so routes that share
				// points stay apart in the view.
				Vector3 _offset = new Vector3(0.01f * b, 0.01f * b, 0.01f * b);
				if (m_Nodes[b]._node.activeSelf) {
					Gizmos.DrawLine(m_Nodes[b]._first_points.position + _offset, m_Nodes[b]._points[0].position + _offset);

					if (c < m_Nodes[b]._points.Length)
						Gizmos.DrawLine(m_Nodes[b]._points[c].position + _offset, m_Nodes[b]._points[c + 1].position + _offset);
					else
						Gizmos.DrawLine(m_Nodes[b]._points[c].position + _offset, m_Nodes[b]._points[0].position + _offset);
				}
			}

			if (m_Nodes[b]._node.activeSelf) {
				for (int a = 0; a < m_Nodes[b]._points.Length; a++) {
					Gizmos.DrawWireSphere(m_Nodes[b]._points[a].position, .025f);

					Gizmos.color = Color.red;
					// A red arrow shows each point's facing: z 0 points up, 90 points to +x, 180
					// points down and 270 points to -x. The angles are compared exactly, so any
					// other rotation draws no arrow.
					if (m_Nodes[b]._points[a].rotation.eulerAngles.z == 0) {
						Vector3 _offset = new Vector3(-.05f, 0f, 0f);
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset, m_Nodes[b]._points[a].position + _offset + new Vector3(0f, .25f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(0f, .25f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(-.05f, .2f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(0f, .25f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(.05f, .2f, 0f));
					} 
					else if	(m_Nodes[b]._points[a].rotation.eulerAngles.z == 90) {
						Vector3 _offset = new Vector3(0f, .05f, 0f);
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset, m_Nodes[b]._points[a].position + _offset + new Vector3(.25f, 0f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(.25f, 0f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(.2f, -.05f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(.25f, 0f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(.2f, .05f, 0f));
					}
					else if	(m_Nodes[b]._points[a].rotation.eulerAngles.z == 270) {
						Vector3 _offset = new Vector3(0f, -.05f, 0f);
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset, m_Nodes[b]._points[a].position + _offset + new Vector3(-.25f, 0f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(-.25f, 0f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(-.2f, -.05f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(-.25f, 0f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(-.2f, .05f, 0f));
					}
					else if	(m_Nodes[b]._points[a].rotation.eulerAngles.z == 180) {
						Vector3 _offset = new Vector3(.05f, 0f, 0f);
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset, m_Nodes[b]._points[a].position + _offset + new Vector3(0f, -.25f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(0f, -.25f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(-.05f, -.2f, 0f));
						Gizmos.DrawLine(m_Nodes[b]._points[a].position + _offset + new Vector3(0f, -.25f, 0f), m_Nodes[b]._points[a].position + _offset + new Vector3(.05f, -.2f, 0f));
					}
				}	
			}
		}
	}

	public override void	Init() {
		base.Init();

		for (int a = 0; a < m_BeforeScreenPoints.Length; a++) {
			float _x = 0f;

			// A point at x greater than 0 uses the right anchor. Any other point, including one at
			// exactly 0, uses the left anchor.
			if (m_BeforeScreenPoints[a].position.x > 0)
				_x = Scene_Manager.insta.m_AnchorRight.position.x;
			else 
				_x = Scene_Manager.insta.m_AnchorLeft.position.x;
			// Puts the point at 1.1 times the anchor's x while keeping its y and z. A right anchor
			// at x 2.0 gives 2.2, and a left anchor at -2.0 gives -2.2. Scene_Manager.insta must
			// already be set when Init runs.
			m_BeforeScreenPoints[a].position = new Vector3(_x * 1.1f, m_BeforeScreenPoints[a].position.y, m_BeforeScreenPoints[a].position.z);
		}
	}
}
