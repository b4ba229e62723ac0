/*
 * C_Transf_z keeps a transform with its current local z and a target z. C_Animation shows sprite
 * frame objects one at a time, stepped by NextFrame, which keeps no time; m_frame_delay holds the
 * interval derived from m_FPS. Init must run before Play or SetColor, since it fills the renderer
 * array and the delay.
 */
using UnityEngine;

//----------------------------------------------------------
[System.Serializable]
public class C_Transf_z
{
    public Transform _transf;
    public Vector2 _zPos;

    /// <summary>
    /// _zPos.x is the current local z and _zPos.y that z plus the offset; the one-argument form
    /// uses -1.
    /// </summary>
    public C_Transf_z(Transform _tr, float _zOffset)
    {
        _transf = _tr;
        _zPos = new Vector2(_tr.localPosition.z, _tr.localPosition.z + _zOffset);
    }

    public C_Transf_z(Transform _tr)
    {
        _transf = _tr;
        _zPos = new Vector2(_tr.localPosition.z, _tr.localPosition.z - 1f);
    }
}

//-----------------------------------------------------------------------------
[System.Serializable]
public class C_Animation
{
    public EAnim m_animName;
    [HideInInspector]
    public float m_frame_delay;
    public float m_FPS = 24f;
    public bool m_Loop;
    public GameObject[] m_Frames;
    private SpriteRenderer[] m_sprRenders;
    private int m_currentFrame;
    [HideInInspector]
    public bool b_last_Frame;
    private bool m_forward = true;

    public void Init()
    {
        b_last_Frame = false;
        // At the default 24 FPS this is about 0.0417 s.
        m_frame_delay = 1f / m_FPS;
        m_sprRenders = new SpriteRenderer[m_Frames.Length];
        for (int i = 0; i < m_Frames.Length; i++)
        {
            m_sprRenders[i] = m_Frames[i].GetComponent<SpriteRenderer>();
            m_Frames[i].SetActive(false);
        }
    }

    public void Play()
    {
        Play(true);
    }

    public void Play(bool _playForward)
    {
        m_forward = _playForward;
        // Backward play starts on the last frame; m_Frames needs at least one entry.
        m_currentFrame = _playForward ? 0 : m_Frames.Length - 1;
        for (int i = 0; i < m_Frames.Length; i++)
        {
            m_Frames[i].SetActive(false);
        }
        m_Frames[m_currentFrame].SetActive(true);
    }

    /// <summary>
    /// Возвращает True, пока считает. По окончанию возвращает False (Когда не Looping) 
    /// </summary>
    public bool NextFrame()
    {
        bool stillPlaying = false;
        int prevFrame = m_currentFrame;
        m_currentFrame += m_forward ? 1 : -1;
        int fLast = m_Frames.Length - 1;
        // True only on the step that lands on the last index; with four frames, moving from 2 to 3
        // sets it.
        b_last_Frame = m_currentFrame == fLast;
        if (m_currentFrame >= 0 && m_currentFrame <= fLast)
        {
            m_Frames[prevFrame].SetActive(false);
            m_Frames[m_currentFrame].SetActive(true);
            stillPlaying = true;
        }
        else if (m_Loop)
        {
            m_currentFrame = m_forward ? 0 : m_Frames.Length - 1;
            m_Frames[prevFrame].SetActive(false);
            m_Frames[m_currentFrame].SetActive(true);
            stillPlaying = true;
        }
        else
        {
            stillPlaying = false;
        }
        return stillPlaying;
    }

    /// <summary>
    /// Needs Init first, which fills m_sprRenders.
    /// </summary>
    public void SetColor(Color _color)
    {
        for (int i = 0; i < m_sprRenders.Length; i++)
        {
            m_sprRenders[i].color = _color;
        }
    }

    public void ChangeFpsOffset(float _Fps_Offset)
    {
        // m_FPS itself is unchanged; 24 plus an offset of 6 gives a delay of 1/30 s.
        m_frame_delay = 1f / (m_FPS + _Fps_Offset);
    }
}

//--------------------------------------------------------------
public class AnimClasses
{
}
