/*
 * Walks a visitor along a list of points, turning the body to face its direction and re-sorting
 * its sprites by height. Spawn places it at the first point and aims it at move point 0.
 * UpdatePos, called with a time step from outside, moves it and picks the next point on arrival.
 * It also runs a random idle pause and reports each stop and resume to m_Volier, or to the
 * visitors manager when m_Volier is null. NextPoint wanders the list until b_GoTo_Exit is set,
 * then heads for a home point or the end of the list and hides the visitor there.
 */
using UnityEngine;

[ExecuteInEditMode]
public class map_Visitor : GameObj_Base
{
	public SpriteRenderer[] m_sprites;
	public bool b_OrderLayer = true;
	public bool b_CollectSprites;
	private int i_frame_count;
	/// <summary>
	/// The sorting order is refreshed only once every i_frame_max + 1 frames, which is every two
	/// frames by default.
	/// </summary>
	private int i_frame_max = 1;
	
	public int _sort_order;
	
	[SerializeField]
	public int i_visitor_number;

	public Animator m_animatorBack;
	public Animator m_animatorFront;
	public Animator m_animatorSide;
	

	public GameObject m_Obj_Back;
	public GameObject m_Obj_Front;
	public GameObject m_Obj_Side;
	

	public Transform m_Bus_Icon_Transf;

	public Transform m_Body;
	[HideInInspector]
	public GameObject m_Body_Obj;
	private float m_body_scale;

	public Transform m_First_Point;
	public Transform[] m_Move_Points;
	public Transform m_Last_Point;
	
	[HideInInspector]
	public int i_movepoint_counter;
	
	public float f_Move_Speed = 0.125f;
	
	/// <summary>
	/// Unit direction in the XY plane toward the current target point; z stays zero.
	/// </summary>
	Vector3 v_dir = Vector2.zero;
	
	public Choose_Animal_Manager m_Volier;
	public bool b_May_Cancelled;
	public bool b_GoTo_Exit;
	/// <summary>
	/// Step direction in exit mode: 1 walks forward, and -1 walks backward after bouncing off the
	/// end of the list.
	/// </summary>
	int i_goto_dir = 1;

    public bool b_SetDirection;
    /// <summary>
    /// Set after a random turn, so the next leg keeps going in i_LastDirection instead of rolling
    /// again.
    /// </summary>
    private bool b_ChangeDirection;
    private int i_LastDirection;

	public bool b_CheckGotoNode = true;
	
	/// <summary>
	/// Distance to the target on the previous step; a rise means the target was overshot, and 9999
	/// stands for no previous value.
	/// </summary>
	float _lastDist = 9999;

    public enum EIdle { none, timer, stay }
    public EIdle e_idle_state;

    public float f_Idle_Chance = 0.1f;
    public Vector2 v_Idle_Range = new Vector2(5.0f, 15.0f);
    public Vector2 v_Idle_Stay_Range = new Vector2(2.0f, 3.0f);
    /// <summary>
    /// Times both idle phases: first the wait before stopping, then the stop itself.
    /// </summary>
    CTimer t_Idle = new CTimer();


    public override void Init()
	{
		base.Init();
		
		m_Body_Obj = m_Body.gameObject;
		
		t_Idle.Stop();
	}
	
	public override void Init_AtStart()
	{
		m_Body.localScale = Vector3.one;
        m_body_scale = m_Body.localScale.y;

		m_enabled = false;

        e_idle_state = EIdle.none;
    }
	
	public void Spawn(Transform _firstPoint , Transform[] _points , bool _seeBody)
	{
		m_First_Point = _firstPoint;
		m_Move_Points = _points;
		
		i_movepoint_counter = 0;
		i_goto_dir = 1;
		i_frame_count = 0;
		
		_lastDist = 9999;

		
		b_May_Cancelled = false;
		b_GoTo_Exit = false;
		
		b_ChangeDirection = false;

        e_idle_state = EIdle.none;
        transf.position = _firstPoint.position + m_Offset;
		
		m_Body.gameObject.SetActive(true);
        // Needs at least one move point; the first leg runs from the spawn point to point 0.
        MakeDirection(m_First_Point , m_Move_Points[i_movepoint_counter]);
		m_Last_Point = m_First_Point;
		
		m_Body_Obj.SetActive(_seeBody);
        Obj.SetActive(true);
        m_enabled = true;
		
		ChangeDirection(v_dir);
		
		if(b_OrderLayer) SetOrderLayer();
    }
	
	void MakeDirection(Transform _p1, Transform _p2)
	{
        v_dir = ((Vector2)_p2.position - (Vector2)_p1.position).normalized;

        // Each new leg has an f_Idle_Chance chance, 10% by default, to start a 5 to 15 second wait
        // before an idle stop, unless a timer is already running.
        if(!t_Idle.active && (Random.value <= f_Idle_Chance))
        {
            t_Idle.Start(Random.Range(v_Idle_Range.x, v_Idle_Range.y));
            e_idle_state = EIdle.timer;
        }
    }
	
    public void ChangeDirection()
    {
        ChangeDirection(v_dir);
    }

    private void ChangeDirection(Vector2 _dir)
    {
        // Takes z from the last point reached, plus the offset, so depth follows the point just
        // passed.
        transf.position = new Vector3(transf.position.x, transf.position.y, m_Last_Point.position.z) + m_Offset;

        // Clearing the distance memory keeps the new leg from counting as overshot straight away.
        _lastDist = 9999;

        // Mostly horizontal directions show the side view, flipped by a negative x scale when
        // moving right; otherwise the back view shows when moving up and the front view when
        // moving down.
        if (Mathf.Abs(_dir.x) > Mathf.Abs(_dir.y))
		{
			if(_dir.x > 0.0f)
			{
				m_Body.localScale = new Vector3(-m_body_scale , m_body_scale , m_body_scale);
				
			}else{
				m_Body.localScale = new Vector3(m_body_scale , m_body_scale , m_body_scale);
			}
			
			if(m_Body_Obj.activeSelf && Obj.activeInHierarchy)
			{
				m_Obj_Back.SetActive(false);
				m_Obj_Front.SetActive(false);
				m_Obj_Side.SetActive(true);
				m_animatorSide.SetTrigger("move");
			}
		}else{
			
			m_Body.localScale = Vector3.one;
			
			if(_dir.y > 0.0f)
			{
				if(m_Body_Obj.activeSelf && Obj.activeInHierarchy)
				{
					m_Obj_Front.SetActive(false);
					m_Obj_Side.SetActive(false);
					m_Obj_Back.SetActive(true);
					m_animatorBack.SetTrigger("move");
				}
			}else{
				
				if(m_Body_Obj.activeSelf && Obj.activeInHierarchy)
				{
					m_Obj_Side.SetActive(false);
					m_Obj_Back.SetActive(false);
					m_Obj_Front.SetActive(true);
					m_animatorFront.SetTrigger("move");
				}
			}
		}
	}
	
	void NextPoint()
	{
		float	f_rnd;
		
		m_Last_Point = m_Move_Points[i_movepoint_counter];
		
		if(b_GoTo_Exit)
		{
			if(b_CheckGotoNode)
			{
				// In exit mode, a visitor that reaches any home point stops, reports it and hides;
				// the counter still advances afterward.
				for(int i = 0; i < Visitors_Manager.insta.m_Node_Manager.m_Home_Points.Length; i++)
				{
					if(m_Move_Points[i_movepoint_counter] == Visitors_Manager.insta.m_Node_Manager.m_Home_Points[i])
					{
						this.m_enabled = false;

                        if (m_Volier == null)
                            Visitors_Manager.insta.VisitorStop(true);
                        else
                            m_Volier.VisitorStop(true);

                        Obj.SetActive(false);
					}
				}
				
				i_movepoint_counter += i_goto_dir;
				
				// Bounces at the ends: with five points, stepping to 5 goes back to 3 and walks
				// downward, and stepping below 0 goes to 1 and walks upward.
				if(i_movepoint_counter >= m_Move_Points.Length)
				{
					i_movepoint_counter -= 2;
					i_goto_dir = -1;
					
				}else if(i_movepoint_counter < 0)
				{
					i_movepoint_counter = 1;
					i_goto_dir = 1;
				}
			}else{
				
				i_movepoint_counter ++;
				
				if(i_movepoint_counter >= m_Move_Points.Length)
				{
					this.m_enabled = false;

                    if (m_Volier == null)
                        Visitors_Manager.insta.VisitorStop(true);
                    else
                        m_Volier.VisitorStop(true);

                    Obj.SetActive(false);
					return;
				}
			}
		}else{
			
			if(!b_ChangeDirection)
			{
				// While wandering inside the list, the visitor moves forward 85% of the time and
				// back 15%. At point 0 it moves forward or jumps to the last point. At the last
				// point it steps back 15% of the time and otherwise wraps to 0.
				f_rnd = Random.Range(0.0f , 1.0f);
				
				if(i_movepoint_counter > 0 && i_movepoint_counter < m_Move_Points.Length - 1)
				{
					if( f_rnd < 0.85f)
					{
						i_movepoint_counter ++;
						i_LastDirection = 1;
					}else{
						i_movepoint_counter --;
						i_LastDirection = -1;
						
						b_ChangeDirection = true;
					}
					
				}else if(i_movepoint_counter == 0)
				{
					if( f_rnd < 0.85f)
					{
						i_movepoint_counter ++;
						i_LastDirection = 1;
					}else{
						i_movepoint_counter = m_Move_Points.Length - 1;
						i_LastDirection = -1;
						
						b_ChangeDirection = true;
					}
					
				}else if(i_movepoint_counter == m_Move_Points.Length - 1)
				{
					if( f_rnd < 0.15f)
					{
						i_movepoint_counter --;
						i_LastDirection = -1;
					}else{
						i_movepoint_counter = 0;
						i_LastDirection = 1;
						
						b_ChangeDirection = true;
					}
					
				}
			}else if(b_ChangeDirection)
			{
				// The leg after a turn repeats the step direction of the turn without a new roll,
				// wrapping past either end.
				i_movepoint_counter += i_LastDirection;
				b_ChangeDirection = false;
				
				if(i_movepoint_counter < 0)
				{
					i_movepoint_counter = m_Move_Points.Length - 1;
				}else if(i_movepoint_counter >= m_Move_Points.Length)	
				{
					i_movepoint_counter = 0;
				}
			}
		}
		
		if(Obj.activeSelf)
        {
            MakeDirection(m_Last_Point , m_Move_Points[i_movepoint_counter]);
            ChangeDirection(v_dir);
        }
	}

    void SetIdle(bool value)
    {
        // Sends idle or move to whichever single view is active; ChangeDirection keeps the three
        // views exclusive.
        if (!m_Body_Obj.activeInHierarchy)return;

        if (value)
        {
            if (m_Obj_Back.activeSelf)
            {
                m_animatorBack.SetTrigger("idle");
            }
            else
            if (m_Obj_Front.activeSelf)
            {
                m_animatorFront.SetTrigger("idle");
            }
            else
            if (m_Obj_Side.activeSelf)
            {
                m_animatorSide.SetTrigger("idle");
            }
        }
        else 
        {
            if (m_Obj_Back.activeSelf)
            {
                m_animatorBack.SetTrigger("move");
            }
            else
            if (m_Obj_Front.activeSelf)
            {
                m_animatorFront.SetTrigger("move");
            }
            else
            if (m_Obj_Side.activeSelf)
            {
                m_animatorSide.SetTrigger("move");
            }
        }
    }

    public void UpdatePos(float dt)
	{
		if(!m_enabled) return;

        // When the wait ends, the visitor goes idle, a 2 to 3 second stop begins and the stop is
        // reported. When the stop ends, it walks again and the resume is reported.
        if (t_Idle.active)
        {
            if(e_idle_state == EIdle.timer)
            {
                if (t_Idle.Update(dt))
                {
                    SetIdle(true);
                    e_idle_state = EIdle.stay;
                    t_Idle.Start(Random.Range(v_Idle_Stay_Range.x, v_Idle_Stay_Range.y));

                    if (m_Volier == null)
                        Visitors_Manager.insta.VisitorStop(true);
                    else
                        m_Volier.VisitorStop(true);
                }
            }else if (e_idle_state == EIdle.stay)
            {
                if (t_Idle.Update(dt))
                {
                    SetIdle(false);
                    e_idle_state = EIdle.none;

                    if (m_Volier == null)
                        Visitors_Manager.insta.VisitorStop(false);
                    else
                        m_Volier.VisitorStop(false);
                }
            }
        }

        if (e_idle_state == EIdle.stay) return;

		transf.position += v_dir * dt * f_Move_Speed;

        

        float _dist = ((Vector2)m_Move_Points[i_movepoint_counter].position - (Vector2)transf.position).magnitude;

        // A target counts as reached within 0.025 units, or once the distance grows, which catches
        // steps that jump past it.
        bool checkDist = _dist <= 0.025f || (_lastDist < _dist);

		if(checkDist)
		{
            NextPoint();

        }else{
			_lastDist = _dist;
		}
        
        if(b_OrderLayer)
        {
            i_frame_count ++;
            if(i_frame_count > i_frame_max)
            {
                i_frame_count = 0;
                
                if(Obj.activeInHierarchy) SetOrderLayer();
            }
        }
    }
    
	void SetOrderLayer()
	{
		// Lower visitors draw on top: y = -1.5 gives order 15000 and y = 2 gives -20000.
		_sort_order = (int)(-transf.position.y * 10000 /* px perunit */ / 1.0f);
        for(int i = 0; i < m_sprites.Length ; i ++)
        {
            m_sprites[i].sortingOrder = _sort_order;
        }
	}
}
