using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class CSound 
{
  [HideInInspector]
  public string _name;
  public ESound _sound;
  public AudioClip _audioClip;
}

[System.Serializable]
public class CMusic 
{
  public EMusic _music;
  public AudioClip _musicClip;
}

[ExecuteInEditMode]
public class SoundManager : MonoBehaviour
{
  public static SoundManager insta;

  public bool b_rename = false;

  public AudioSource m_Music;
  public AudioSource m_Sound_One;
  public AudioSource m_Sound_Loop;
  public AudioSource m_Sound_Loop_2;
  public AudioSource m_Sound_Loop_3;

  float m_audioVolume;

  public CMusic[] m_music;
  public CSound[] m_sounds;


  List<AudioClip> m_tracks = new List<AudioClip>();

  public List<AudioSource> m_AudioSources = new List<AudioSource>();

  public float time_fade_music = 0.75f;
  public float time_fade_sound = 0.25f;

  public void Initwake()
  {
    insta = this;
    m_audioVolume = m_Music.volume;
  }

  public void PlaySound(AudioClip _sound)
  {
    if (_sound != null)
    {
      m_Sound_One.PlayOneShot(_sound);
    }
  }

  public void PlaySoundLoop(AudioClip _sound)
  {
    if (m_Sound_Loop.isPlaying) { return;}

    m_Sound_Loop.enabled = false;
    m_Sound_Loop.clip = _sound;
    m_Sound_Loop.enabled = true;
  }

  public void StopSoundLoop()
  {
    if (!m_Sound_Loop.isPlaying) { return;}

    m_Sound_Loop.enabled = false;
    m_Sound_Loop.clip = null; 
  }

  public void PlaySoundLoop_2(AudioClip _sound)
  {
    if (m_Sound_Loop_2.isPlaying) { return;}

    m_Sound_Loop_2.enabled = false;
    m_Sound_Loop_2.clip = _sound;
    m_Sound_Loop_2.enabled = true;
  }

  public void StopSoundLoop_2()
  {
    if (!m_Sound_Loop_2.isPlaying) { return;}

    m_Sound_Loop_2.enabled = false;
    m_Sound_Loop_2.clip = null; 
  }

  public void PlaySoundLoop_3(AudioClip _sound)
  {
    if (m_Sound_Loop_3.isPlaying) { return;}

    m_Sound_Loop_3.enabled = false;
    m_Sound_Loop_3.clip = _sound;
    m_Sound_Loop_3.enabled = true;
  }

  public void StopSoundLoop_3()
  {
    if (!m_Sound_Loop_3.isPlaying) { return;}

    m_Sound_Loop_3.enabled = false;
    m_Sound_Loop_3.clip = null; 
  }

  public void PlaySound(ESound _sound)
  {
    for (int i = 0; i < m_sounds.Length; i++)
    {
      if (m_sounds[i]._sound == _sound)
      {
        m_Sound_One.PlayOneShot(m_sounds[i]._audioClip);
        break;
      }
    }
  }

  public void StartTrack(EMusic _music, EMusic _lastMusic)
  {
    m_tracks.Clear();

    for (int i = 0; i < m_music.Length; i++)
    {
      if (m_music[i]._music == _music && m_music[i]._music != _lastMusic)
      {
        m_tracks.Add(m_music[i]._musicClip);
      }
    }

    if (m_tracks.Count > 0)
    {
      m_Music.clip = m_tracks[Mathf.RoundToInt(Random.value * (m_tracks.Count - 1))];
    }

    StartCoroutine(IAudioFade(true));
  }

  public IEnumerator IAudioFade(bool _rise)
  {
    float m_volume1 = m_Music.volume;
    float m_volume2 = (_rise ? m_audioVolume : 0);

    for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / time_fade_music)
    {
      m_Music.volume = Mathf.Lerp(m_volume1, m_volume2, t);

      yield return null;
    }

    m_Music.volume = m_volume2;

    if (_rise)
    {
      m_Music.Play();
    }

    else
    {
      m_Music.Stop();
    }
  }

  public IEnumerator ISoundsFade(float _delay)
  {
    yield return new WaitForSeconds(_delay);

    float m_volume1 = m_Sound_One.volume;
    float m_volume2 = m_Sound_Loop.volume;
    float m_volume3 = m_Sound_Loop_2.volume;
    float m_volume4 = m_Sound_Loop_3.volume;

    for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / time_fade_sound)
    {
      m_Sound_One.volume = Mathf.Lerp(m_volume1, 0, t);
      m_Sound_Loop.volume = Mathf.Lerp(m_volume2, 0, t);
      m_Sound_Loop_2.volume = Mathf.Lerp(m_volume3, 0, t);
      m_Sound_Loop_3.volume = Mathf.Lerp(m_volume4, 0, t);
      if(m_AudioSources.Count > 0)
      {
        for(int i=0; i<m_AudioSources.Count; i++)
        {
          m_AudioSources[i].volume = Mathf.Lerp(1, 0, t);
        }
      }

      yield return null;
    }

    m_Sound_One.volume = 0;
    m_Sound_One.Stop();
    m_Sound_Loop.volume = 0;
    StopSoundLoop();
    m_Sound_Loop_2.volume = 0;
    StopSoundLoop_2();
    m_Sound_Loop_3.volume = 0;
    StopSoundLoop_3(); 

    if(m_AudioSources.Count > 0)
    {
      for(int i=0; i<m_AudioSources.Count; i++)
      {
        m_AudioSources[i].volume = 0;
      }
    }

    //clear list for next field
    m_AudioSources.Clear();
  }

  public void SetDefaultVolume()
  {
    m_Sound_One.volume = 1f;
    m_Sound_Loop.volume = 1f;
    m_Sound_Loop_2.volume = 1f;
    m_Sound_Loop_3.volume = 1f;
  }

  //------------------------------------
#if UNITY_EDITOR

  public void Init_AtEditor()
  {
    if (b_rename)
    {
      b_rename = false;
      for (int i = 0; i < m_sounds.Length; i++) 
      {
        m_sounds[i]._name = m_sounds[i]._sound.ToString();
      }
      EditorUtility.SetDirty(this);
    }
  }
#endif
}
