/*
 * Controls the game 1 player cheetah, which switches between two lanes on a tap or swipe. ISlide
 * moves it to the height in m_Offset.x or m_Offset.y while flipping its sprite vertically, and
 * locks input by clearing m_enabled. Coins are collected on trigger. A Damager hit blinks the
 * cheetah and runs ISlowDown, which reports a job and drives the road speed by a kick curve. If
 * the hit comes mid-slide, i_deferredKick queues the reaction.
 */
using UnityEngine;
using System.Collections;

public class g1_Gepard : TouchReceiver 
{
	public Game_1_Manager m_master_manager;
	public SpriteObjAnimation m_Animator;
	public SinColorBlinker m_Blinker;
	public float f_SlideTime = 0.2f;
	private bool b_SideUp = true;
	private Vector3 m_Spawn_Point;

	public AnimationCurve m_X_kick_curve;
	private int i_deferredKick;

	public int i_Coin_taken;
	public AudioClip a_Gepard_Touch;
	public AudioClip a_Gepard_Move;


	public override void Init()
	{
		base.Init();

		m_Spawn_Point = transf.position;
	}


	public override void Init_AtStart()
	{
		transf.position = m_Spawn_Point;
		Obj.SetActive(true);
		b_SideUp = true;
		i_deferredKick = 0;

		i_Coin_taken = 0;

		m_Animator.transf.localScale = Vector3.one;
		m_Animator.StopAnimation();
		m_Blinker.Stop();
	}


	public override void Initilization()
	{
		base.Initilization();

		m_enabled = true;
		m_Animator.PlayAnimation();

		SoundManager.insta.PlaySoundLoop(a_Gepard_Move);
	}

	
	public override void OnGesture(CGesture gesture)
	{
		base.OnGesture(gesture);

		// Gestures are ignored outside the touch zone and while a slide or slowdown has cleared
		// m_enabled.
		if(!m_InZone || !m_enabled){
			return;
		}

		if(gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe)
		{
			b_SideUp = !b_SideUp;
			StartCoroutine("ISlide", b_SideUp);
		}
	}


	private IEnumerator ISlide(bool _up)
	{
		m_enabled = false;
		SoundManager.insta.PlaySound(a_Gepard_Touch);

		b_SideUp = _up;

		var pos1 = transf.position;
		// m_Offset.x is the upper lane's y and m_Offset.y the lower lane's y.
		var pos2 = new Vector3(pos1.x, _up ? m_Offset.x : m_Offset.y, pos1.z);

		var scale1 = m_Animator.transf.localScale;
		// Negating the y scale mirrors the sprite vertically, and each slide flips it again.
		var scale2 = new Vector3(scale1.x, -scale1.y, scale1.z);

		for(float t=0f; t<1f; t+=Time.deltaTime / f_SlideTime)
		{
			transf.position = Vector3.Lerp(pos1, pos2, t);
			m_Animator.transf.localScale = Vector3.Lerp(scale1, scale2, t);

			yield return null;
		}

		transf.position = pos2;
		m_Animator.transf.localScale = scale2;

		// Trace of a mid-slide hit: the hit sets 1. When the slide ends, a slide back starts and
		// the value becomes 2. When that slide ends, ISlowDown runs and the value resets to 0.
		if(i_deferredKick == 0){
			m_enabled = true;
		}else if(i_deferredKick == 2){
			StartCoroutine("ISlowDown");
			i_deferredKick = 0;
		}else if(i_deferredKick == 1){
			StartCoroutine("ISlide", !_up);
			i_deferredKick = 2;
		}
	}


	private void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Target"))
		{
			var _target = col.GetComponent<g1_Coin>();
			// Only enabled coins count, and Touched disables them, so one coin is counted once.
			if(_target != null && _target.m_enabled){
				_target.Touched();
				i_Coin_taken++;
			}
		}


		if(col.CompareTag("Damager"))
		{
			// A Damager is handled as a branch if it has g1_Vetka, otherwise as a bird.
			var _damager = col.GetComponent<g1_Vetka>();
			if(_damager != null){
				_damager.Touched();
			}else{
				var _bird = col.GetComponent<g1_Bird>();
				if(_bird != null){
					_bird.Touched();
				}
			}

			SoundManager.insta.PlaySound(ESound.s_Collision);
			BlinkGepard();

			if(m_enabled){
				StartCoroutine("ISlowDown");
			}else{
				i_deferredKick = 1;
			}
		}
	}


	private IEnumerator ISlowDown()
	{
		Scene_Manager.insta.m_current_manager.JobComplite();
		SoundManager.insta.StopSoundLoop();

		m_enabled = false;
		var tPos = transf.position;
		// The kick lasts 0.75 s. Each frame the road speed is set to the negative of the kick
		// offset, and the cheetah returns to its start point at the end.
		for(float t=0f; t<1f; t+=Time.deltaTime / 0.75f)
		{
			var _kick_offset = new Vector3( m_X_kick_curve.Evaluate(t), 0f, 0f );
			m_master_manager.m_Road_Speed = -_kick_offset;
			transf.position = tPos + _kick_offset;
			yield return null;
		}
		transf.position = tPos;
	}


	/// <summary>
	/// Points the blinker at the renderer of whichever frame of the first animation is visible, so
	/// the blink shows on the frame on screen.
	/// </summary>
	private void BlinkGepard()
	{
		m_Animator.StopAnimation();
		for(int i=0; i<m_Animator.m_animations[0].m_Frames.Length; i++){
			if(m_Animator.m_animations[0].m_Frames[i].activeSelf){
				m_Blinker.m_render = m_Animator.m_animations[0].m_Frames[i].GetComponent<SpriteRenderer>();
				m_Blinker.Play();
				break;
			}
		}
	}
}
