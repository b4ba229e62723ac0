/*
 * Keeps a pool of explosion objects, each with a sprite animation. Init caches the renderers of
 * every frame so a spawn can tint them. SpawnExlosion reuses whichever explosion is inactive.
 */
using UnityEngine;

public class Game5_ExplosionManager : GameObj_Base {

    public GameObject[] m_Explosion;
    public SpriteObjAnimation[] m_anims;
    public SpriteRenderer[,] m_sprites;

    public override void Init() {
        base.Init();
        // Each explosion animation is assumed to have at most four frames; the spawn tint loop
        // writes as many as it has.
        m_sprites = new SpriteRenderer[m_Explosion.Length, 4];
        for (int i = 0; i < m_Explosion.Length; i++)
        {
            // Only the frames of the first animation are cached, and the spawn tint loop reads the
            // same frames.
            for (int j = 0; j < m_anims[i].m_animations[0].m_Frames.Length; j++)
            {
                m_sprites[i, j] = m_anims[i].m_animations[0].m_Frames[j].GetComponent<SpriteRenderer>();
            }
        }
        for (int i = 0; i < m_Explosion.Length; i++) m_Explosion[i].SetActive(false);
    }

    public override void Init_AtStart()
    {
        for (int i = 0; i < m_Explosion.Length; i++) m_Explosion[i].SetActive(false);
    }

    /// <summary>
    /// Takes the first inactive explosion in array order; when every one is active the request is
    /// dropped without any effect.
    /// </summary>
    public void SpawnExlosion(Vector3 tPos, Color _color)
    {
        for (int i = 0; i < m_Explosion.Length; i++)
        {
            if (!m_Explosion[i].activeSelf)
            {
                m_Explosion[i].transform.position = tPos;
                // Tints each cached frame, since the animation swaps between frame objects and
                // each has its own renderer.
                for (int j = 0; j < m_anims[i].m_animations[0].m_Frames.Length; j++)
                {
                    m_sprites[i,j].color = _color;
                }

                m_Explosion[i].SetActive(true);
                m_anims[i].PlayAnimation();
                break;
            }
        }
    }
}
