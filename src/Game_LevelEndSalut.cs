/*
 * Runs the end-of-level celebration. Balloons rise from below the camera and fireworks particles
 * appear, each taken from a fixed pool of inactive objects. A tap on a balloon spawns a tinted
 * explosion, plays one of three hit sounds and stops the balloon. Init must run before Off_Objects
 * does anything, and stopping the coroutines or disabling the component hides everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game_LevelEndSalut : TouchReceiver {

	public Game5_ExplosionManager m_ExplosionManager;
    public GameObject[] m_ParticlesGo;
    public float t_Time_Particles;
    Camera m_Camera;
    public Baloon_Final[] m_Baloons;
    GameObject[] m_BaloonsGo;
    public LayerMask m_BaloonMask;
    public Vector3 v_Xrange = new Vector3(-1f, 1f, 0.1f);
    public Vector3 v_Yrange = new Vector3(-1.25f, 1.25f, 0.15f);
    public float t_TimeFly = 2;
    Transform m_CameraTr;

    public AudioClip a_spawnSound;
    public AudioClip a_fireWork_1;
    public AudioClip a_fireWork_2;
    public AudioClip a_hit_Baloon0;
    public AudioClip a_hit_Baloon1;
    public AudioClip a_hit_Baloon2;

	public override void Init () {
        base.Init();

		m_Camera = Camera.main;
        m_CameraTr = Camera.main.transform;
        m_BaloonsGo = new GameObject[m_Baloons.Length];
        for (int i = 0; i < m_Baloons.Length; i++)
        {
            m_BaloonsGo[i] = m_Baloons[i].gameObject;
        }
        // Makes the horizontal range symmetric around zero from the right anchor, e.g. an anchor
        // at x 4 gives -4..4; the third component is kept.
        v_Xrange = new Vector3(-Scene_Manager.insta.m_AnchorRight.position.x, Scene_Manager.insta.m_AnchorRight.position.x, v_Xrange.z);
        Off_Objects();
	}

    public override void Initilization()
    {
        base.Initilization();
        Off_Objects();

        m_ExplosionManager.Init_AtStart();
    }

    public void Off_Objects()
    {
        // m_BaloonsGo is only built in Init, so before that there is nothing to hide.
        if (!m_inited) return;
        StopAllCoroutines();
        for (int i = 0; i < m_Baloons.Length; i++)
        {
            m_BaloonsGo[i].SetActive(false);
        }
        for (int i = 0; i < m_ParticlesGo.Length; i++)
        {
            m_ParticlesGo[i].SetActive(false);
        }
    }

    public void SpawnEffect(float _delay, int _baloons, int _particles)
    {
        // Both sequences start together and share _delay; the particles wait three times as long
        // between spawns.
        StartCoroutine(IBaloonsMove(_delay, _baloons));
        StartCoroutine(IParticles(_delay, _particles));
    }

    public void StopSalut()
    {
        StopAllCoroutines();
    }

    IEnumerator IBaloonsMove(float _delay, int _baloons) 
    {
        SoundManager.insta.PlaySound(a_spawnSound);
        // When no balloon is free, the iteration has no wait, so the remaining iterations finish
        // in the same frame.
        for (int i = 0; i < _baloons; i++)
        {
            Baloon_Final _baloon = GetFreeBaloon();
            if (_baloon != null)
            {                
                // Start x lies within 85% of the range, and y sits v_Yrange.x below the camera
                // (e.g. 1.25 units below with the default).
                _baloon.transf.position = new Vector3(Random.Range(v_Xrange.x *0.85f, v_Xrange.y *0.85f), m_CameraTr.position.y + v_Yrange.x, _baloon.transf.position.z);
                // The target is 3 units above the start, and its x may fall up to 25% beyond the
                // range, so balloons can drift off the sides.
                Vector3 _endPos = new Vector3(Random.Range(v_Xrange.x*1.25f, v_Xrange.y*1.25f), _baloon.transf.position.y + 3.0f, _baloon.transf.position.z);
                _baloon.StartMove(_endPos);
                yield return new WaitForSeconds(_delay);
            }
        }
    }

    Baloon_Final GetFreeBaloon()
    {
        Baloon_Final _baloon = null;
        for (int i = 0; i < m_Baloons.Length; i++)
        {
            if (!m_Baloons[i].gameObject.activeSelf) 
            {
                _baloon = m_Baloons[i];
                break;
            }
        }
        return _baloon;
    }

    IEnumerator IParticles(float _delay, int _particles) 
    {
        for (int i = 0; i < _particles; i++)
        {
            GameObject _ps = GetFreePS();
            if (_ps != null)
            {
                // Particles appear within 85% of the horizontal range and within half a unit of
                // the camera height.
                _ps.transform.position = new Vector3(Random.Range(v_Xrange.x *0.85f, v_Xrange.y *0.85f), m_CameraTr.position.y + Random.Range(0.5f, -0.5f), _ps.transform.position.z);
                _ps.SetActive(true);
                SoundManager.insta.PlaySound(Random.value > 0.5f ? a_fireWork_1 : a_fireWork_2);
                // The wait is only reached after a spawn; if the pool is empty the loop ends at
                // once.
                yield return new WaitForSeconds(_delay *3);
            }
        }
    }

    GameObject GetFreePS() 
    {
        GameObject obj = null;
        for (int i = 0; i < m_ParticlesGo.Length; i++)
        {
            if (!m_ParticlesGo[i].activeSelf)
            {
                obj = m_ParticlesGo[i];
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Disabling the component clears every balloon and particle so the effect never resumes half
    /// played.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
        Off_Objects();
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        if(!m_InZone) return;

        if (gesture.type == CGesture.EType.tap)
        {
            Vector3 v = m_Camera.ScreenToWorldPoint(gesture.endPoint);
            // A zero direction makes the cast a point test: it reports a collider on m_BaloonMask
            // that covers the tap point.
            RaycastHit2D hit = Physics2D.Raycast((Vector2)v, Vector2.zero, 1.1f, m_BaloonMask);
            // Only colliders tagged "GameController" count, so other objects on the mask are
            // ignored.
            if (hit && hit.collider.gameObject.CompareTag("GameController"))
            {
                Baloon_Final _baloon = hit.collider.gameObject.GetComponent<Baloon_Final>();
                if (_baloon != null) 
                {
                    m_ExplosionManager.SpawnExlosion(hit.collider.transform.position, _baloon.c_Color);
                    float _randomSound = Random.value;
                    // One random draw splits into thirds: below 0.33, below 0.66, else the third
                    // clip.
                    SoundManager.insta.PlaySound(_randomSound < 0.33f ? a_hit_Baloon0 : _randomSound < 0.66f ? a_hit_Baloon1 : a_hit_Baloon2);
                    _baloon.Stop();
                }
            }
        }
    }
}
