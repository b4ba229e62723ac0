/*
 * Builds in code the object graph of the game's one scene: a main orthographic camera, the Scene
 * root carrying Scene_Manager and its shared services, then each screen through Menu, Map, Animals
 * and Games. Frame must run first because it sets Sm and SceneTr, and UiButtons sets Ui; the later
 * builders read those static fields. The screen builders fill Selectors and AnimalsOnMap, and
 * these are copied into an Animals_Manager only after every screen exists. Runner calls BuildAll
 * between Engine.BeginLoad and EndLoad, so no Awake or OnEnable runs until every reference below
 * is assigned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ZooHost
{
    /// <summary>
    /// The objects the game's one scene would hold, wired as the editor would have wired them
    /// (../shared/scenes.md). This file: the shared frame; each screen has a file of its own.
    /// </summary>
    public static partial class Layout
    {
        /// <summary>
        /// Half the visible world height, used as the camera's orthographic size and for the top
        /// anchor: the view is 3.2 units tall whatever the screen size.
        /// </summary>
        public const float HalfHeight = 1.6f;
        /// <summary>
        /// Recomputed on every read from the current Screen size. At 1920 by 1080 it is 1.6 × 1920
        /// / 1080 ≈ 2.84, so the view is about 5.69 units wide. Screen must be set before Frame
        /// reads it for the anchors.
        /// </summary>
        public static float HalfWidth { get { return HalfHeight * Screen.width / Screen.height; } }

        /// <summary>
        /// Sm and SceneTr are set by Frame and Ui by UiButtons, and they stay null until then, so
        /// any builder that reads them must run after those.
        /// </summary>
        public static Scene_Manager Sm;
        public static Transform SceneTr;
        public static UI_Manager Ui;

        /// <summary>Filled by the animal screen and the map: equal length and order.</summary>
        public static readonly List<scr_Animal_Selector> Selectors = new List<scr_Animal_Selector>();
        public static readonly List<GameObject> AnimalsOnMap = new List<GameObject>();

        public static void BuildAll()
        {
            // Tagged MainCamera so that Camera.main finds it; Runner relies on this to turn object
            // positions into tap points. At z -10 it sits in front of the fader at -9.
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            cam.AddComponent<Camera>().orthographicSize = HalfHeight;

            // Frame comes first because it creates Sm and SceneTr, which the screen builders and
            // GameRoot use.
            Frame();
            Menu();
            Map();
            Animals();
            Games();

            // Made after every screen so that both lists are complete. ToArray copies them, so
            // anything added later to Selectors or AnimalsOnMap does not reach this manager.
            Animals_Manager am = Make<Animals_Manager>("Animals_Manager", SceneTr);
            am.m_Animals_Selectors = Selectors.ToArray();
            am.m_Animals_On_Map = AnimalsOnMap.ToArray();

            // The editor's collect step: every such component, inactive ones included.
            typeof(Scene_Manager).GetMethod("f_CollectAllObjects", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Sm, null);
        }

        static T Make<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component, new()
        {
            return B.Make<T>(name, parent, x, y, z);
        }

        /// <summary>A screen root carrying its manager; named so the host and the scripts find it.</summary>
        static T Root<T>(string name) where T : Game_Manager, new()
        {
            return B.Root<T>(name, null);
        }

        /// <summary>Game n's screen root carrying its manager, held by Scene_Manager as field and as
        /// m_Game_n_manager.</summary>
        static T GameRoot<T>(int n, string field) where T : Game_Manager, new()
        {
            // For n = 3 the root is named Game_3, and the manager is passed to B.Set under the
            // given field name and under m_Game_3_manager. i_Game_Number is set while the load
            // still holds Awake back.
            T m = Root<T>("Game_" + n);
            m.i_Game_Number = n;
            B.Set(Sm, field, m.gameObject);
            B.Set(Sm, "m_Game_" + n + "_manager", m);
            return m;
        }

        /// <summary>A road detector on the game's root: a thin trigger that hides what scrolls past on
        /// its side and asks the manager for the next tile.</summary>
        static g1_road_detector Detector(string name, Game_Manager m, float x, float y, float w, float h, g1_road_detector.ESide side)
        {
            g1_road_detector d = Make<g1_road_detector>(name, m.transform, x, y);
            B.Trigger(d.gameObject, w, h, true);
            d.m_master_manager = m;
            d.e_VerifySide = side;
            return d;
        }

        /// <summary>A scrolling layer of road tiles laid from their left edge at (0, y); each tile's
        /// collider material names the layer for the detector. One spare tile in each pool.</summary>
        static Transform ScrollLayer(string name, Transform root, int count, float w, float y, string material, float z, out GameObject[] tiles)
        {
            // Every tile starts at (0, y) of the layer, so all of them overlap until something
            // moves them. With count 0 the layer is made with no tiles.
            Transform l = B.Go(name, root, 0, 0, z).transform;
            tiles = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                GameObject t = tiles[i] = B.Go(name + "_" + i, l, 0, y, 0.5f);
                t.tag = "Road";
                B.Sprite(t);
                BoxCollider2D c = t.AddComponent<BoxCollider2D>();
                c.size = new Vector2(w, 0.3f);
                // The offset of half the width puts the collider's left edge on the tile's origin.
                // For w = 4 the box is centred at x 2 and spans 0 to 4, 0.3 units high.
                c.offset = new Vector2(w / 2, 0);
                // Each tile gets a new material named by the material argument, so the tiles of
                // one layer share a material name but not an instance.
                c.sharedMaterial = new PhysicsMaterial2D(material);
            }
            return l;
        }

        /// <summary>A pool of coins tagged Target, each a small trigger with a turning body.</summary>
        static g1_Coin[] CoinPool(string name, Transform parent, int count, float x = 0, float y = 0, float z = 0, float w = 0.2f, float h = 0.2f)
        {
            g1_Coin[] coins = new g1_Coin[count];
            for (int i = 0; i < count; i++)
            {
                // Every coin starts at the same (x, y, z). Names run name_0, name_1 and so on, and
                // each coin has a child name_i_Body that carries the animator.
                g1_Coin c = coins[i] = Make<g1_Coin>(name + "_" + i, parent, x, y, z);
                c.gameObject.tag = "Target";
                B.Trigger(c.gameObject, w, h);
                c.m_Animator = B.Anim(B.Go(name + "_" + i + "_Body", c.transform), 4, EAnim.anim_Rotation);
            }
            return coins;
        }

        static void Frame()
        {
            GameObject scene = new GameObject("Scene");
            SceneTr = scene.transform;
            Sm = scene.AddComponent<Scene_Manager>();
            Sm.m_Find = scene.AddComponent<Find>();
            Sm.m_InputClass = scene.AddComponent<InputClass>();
            Sm.m_InputRaycast = scene.AddComponent<InputRaycast>();
            Sm.m_InputRaycast.activeZone = new Rect(0, 0, 1, 1);
            // The mask has only the button layer's bit set: if that layer were 8, the mask would
            // be 256.
            Sm.m_InputRaycast.m_ButtonLayer = 1 << B.ButtonLayer;
            Sm.m_sound_manager = Sound(scene);

            // The anchors are placed once, from HalfWidth. At 1920 by 1080, Left sits at x -2.84,
            // Right at 2.84 and CenterUp at (0, 1.6), the middle of the top edge. A later change
            // of Screen does not move them.
            Sm.m_AnchorLeft = B.Go("Left", SceneTr, -HalfWidth, 0).transform;
            Sm.m_AnchorRight = B.Go("Right", SceneTr, HalfWidth, 0).transform;
            Sm.m_AnchorCenterUp = B.Go("CenterUp", SceneTr, 0, HalfHeight).transform;

            // The fader: nearer the camera than every button, on the button layer.
            GameObject fader = B.Go("Fader", SceneTr, 0, 0, -9);
            B.Sprite(fader).color = Color.white;
            Sm.m_fader = fader.AddComponent<FadeScript>();
            Sm.m_fader.m_curve = B.Rise();
            Sm.m_fader.m_collider_transf = fader.transform;
            // At 20 by 20 the box is far larger than the 5.69 by 3.2 view at 1920 by 1080, so it
            // covers the whole view.
            Sm.m_fader.m_collider = B.Box(fader, 20, 20);

            // UiButtons must come before Coins, which reads Ui.m_coin_Shop and would otherwise
            // find Ui null.
            Effects();
            Fingers();
            Salut();
            UiButtons();
            Coins();
            FinalPanel();

            // The button sits at a fixed x of 2.59 rather than at an anchor. That is inside
            // HalfWidth 2.84 at 16:9 but outside the 2.13 of a 4:3 screen.
            ButtonAdsBuy ads = Make<ButtonAdsBuy>("NoAds", SceneTr, 2.59f, 1.25f, -1);
            ads.gameObject.tag = "ba";
            B.Sprite(ads.gameObject);
            ads.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.2f);
            B.Set(Sm, "mc_buttonAdsBuy", ads);
            Sm.m_NoAds_Button = ads.gameObject;
        }

        static SoundManager Sound(GameObject scene)
        {
            SoundManager s = scene.AddComponent<SoundManager>();
            // Looping sources get playOnAwake true and one-shot sources get false. Music loops,
            // but its playOnAwake is set back to false just after it is made.
            AudioSource Source(string name, bool loop)
            {
                AudioSource a = B.Make<AudioSource>(name, SceneTr);
                a.loop = loop;
                a.playOnAwake = loop;
                return a;
            }
            s.m_Music = Source("Music", true);
            s.m_Music.playOnAwake = false;
            s.m_Sound_One = Source("Sound_One", false);
            s.m_Sound_Loop = Source("Sound_Loop", true);
            s.m_Sound_Loop_2 = Source("Sound_Loop_2", true);
            s.m_Sound_Loop_3 = Source("Sound_Loop_3", true);
            List<CMusic> music = new List<CMusic>();
            // There is one entry per EMusic value except none, and its clip is looked up as music_
            // followed by the value's name. ESound below keeps every value and uses the bare name
            // for both _name and the clip.
            foreach (EMusic m in Enum.GetValues(typeof(EMusic)))
                if (m != EMusic.none) music.Add(new CMusic { _music = m, _musicClip = B.Clip("music_" + m) });
            s.m_music = music.ToArray();
            List<CSound> sounds = new List<CSound>();
            foreach (ESound e in Enum.GetValues(typeof(ESound)))
                sounds.Add(new CSound { _name = e.ToString(), _sound = e, _audioClip = B.Clip(e.ToString()) });
            s.m_sounds = sounds.ToArray();
            return s;
        }

        /// <summary>The star, dust and food/clean/repair particle objects.</summary>
        static void Effects()
        {
            // Every call below passes true, so each effect object also gets an
            // Obj_Disabler_by_Time.
            GameObject Ps(string name, bool disabler)
            {
                GameObject go = B.Go(name, SceneTr, 0, 0, -1);
                go.AddComponent<ParticleSystem>();
                if (disabler) go.AddComponent<Obj_Disabler_by_Time>().f_Time_Off = 1.5f;
                return go;
            }
            Sm.m_Stars_PS_Fullscreen = Ps("Stars_Fullscreen", true);
            Sm.m_Stars_PS_Local = Ps("Stars_Local", true);
            Sm.m_Stars_PS_Item_Place1 = Ps("Stars_Place1", true);
            Sm.m_Stars_PS_Item_Place2 = Ps("Stars_Place2", true);
            Sm.m_Animal_Dust_PS = Ps("Dust", true);
            Sm.m_Animal_Dust_PS_2 = Ps("Dust_2", true);
            // These point at the ParticleSystem components of the two dust objects made just
            // above, not at new systems.
            Sm.m_Animal_ps = Sm.m_Animal_Dust_PS.GetComponent<ParticleSystem>();
            Sm.m_Animal_ps_2 = Sm.m_Animal_Dust_PS_2.GetComponent<ParticleSystem>();
            Sm.m_Animal_Food_PS = Ps("Food_PS", true);
            Sm.m_Animal_Clear_PS = Ps("Clean_PS", true);
            Sm.m_Animal_Remont_PS = Ps("Repair_PS", true);

            TouchItemControl items = Make<TouchItemControl>("ItemControl", SceneTr);
            items.activeZone = new Rect(0, 0, 1, 1);
            items.m_ItemMask = 1 << B.TargetLayer;
            Sm.m_itemController = items;
        }

        static void Fingers()
        {
            Fingers_Manager f = Make<Fingers_Manager>("Fingers", SceneTr, 0, 0, -3);
            f.m_Finger_Touch = Make<C_Finger>("Finger_Touch", f.transform);
            f.m_Finger_Touch.scaleCurve = B.Pulse();
            f.m_Finger_Touch.m_AutoDisable = true;
            f.m_Finger_Slide = Make<C_FingerSlide>("Finger_Slide", f.transform);
            f.m_Finger_Slide._fingerOff = B.Go("Finger_Slide_Off", f.m_Finger_Slide.transform);
            f.m_Finger_Slide._fingerOn = B.Go("Finger_Slide_On", f.m_Finger_Slide.transform);
            f.m_Finger_Figure = Make<C_FingerFigure>("Finger_Figure", f.transform);
            f.m_Finger_Figure._fingerOff = B.Go("Finger_Figure_Off", f.m_Finger_Figure.transform);
            f.m_Finger_Figure._fingerOn = B.Go("Finger_Figure_On", f.m_Finger_Figure.transform);
            // The three finger objects share the TouchReceiver base, so one loop gives each of
            // them the same zone and a sprite.
            foreach (TouchReceiver r in new TouchReceiver[] { f.m_Finger_Touch, f.m_Finger_Slide, f.m_Finger_Figure })
            {
                r.activeZone = new Rect(0, 0, 1, 1);
                B.Sprite(r.gameObject);
            }
        }

        /// <summary>The end-of-level balloons and fireworks.</summary>
        static void Salut()
        {
            Game_LevelEndSalut s = Make<Game_LevelEndSalut>("Salut", SceneTr, 0, 0, -2);
            s.activeZone = new Rect(0, 0, 1, 1);
            s.m_BaloonMask = 1 << B.BaloonLayer;
            Game5_ExplosionManager ex = Make<Game5_ExplosionManager>("Explosions", s.transform);
            // Both explosion arrays hold 3 entries, and m_anims[i] belongs to m_Explosion[i].
            ex.m_Explosion = new GameObject[3];
            ex.m_anims = new SpriteObjAnimation[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject e = B.Go("Explosion_" + i, ex.transform);
                ex.m_anims[i] = B.Anim(e, 4, EAnim.anim_Idle, false);
                ex.m_anims[i].m_autodisable = true;
                ex.m_Explosion[i] = e;
            }
            s.m_ExplosionManager = ex;
            s.m_ParticlesGo = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                s.m_ParticlesGo[i] = B.Go("Firework_" + i, s.transform);
                s.m_ParticlesGo[i].AddComponent<ParticleSystem>();
                s.m_ParticlesGo[i].AddComponent<Obj_Disabler_by_Time>().f_Time_Off = 1.5f;
            }
            s.m_Baloons = new Baloon_Final[6];
            // Each of the six balloons goes on the layer whose bit alone makes up the m_BaloonMask
            // set above.
            for (int i = 0; i < s.m_Baloons.Length; i++)
            {
                Baloon_Final b = Make<Baloon_Final>("Baloon_" + i, s.transform);
                b.gameObject.tag = "GameController";
                b.gameObject.layer = B.BaloonLayer;
                b.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.4f);
                B.Sprite(b.gameObject);
                b.c_Color = Color.red;
                s.m_Baloons[i] = b;
            }
            Sm.m_FinalSalut = s;
        }

        /// <summary>UI_Manager and its seven sliding buttons, outside every screen root.</summary>
        static void UiButtons()
        {
            Ui = Make<UI_Manager>("UI", SceneTr);
            // m_Offset packs the two slide offsets as x (off) and y (on), whichever axis the
            // button moves along, and b_X and b_Y are always opposite. Every button below passes
            // atEnd as true.
            UI_Button_Move Move(string name, float x, float y, bool horizontal, float off, float on, bool atEnd)
            {
                UI_Button_Move m = Make<UI_Button_Move>(name, Ui.transform, x, y);
                m.anim_curve = B.Rise();
                m.b_X = horizontal;
                m.b_Y = !horizontal;
                m.m_Offset = new Vector3(off, on, 0);
                m.b_startAtEndPos = atEnd;
                return m;
            }
            Ui.but_Play = Move("Play", 0, -0.8f, false, -2.1f, -0.4f, true);
            // The left-side buttons (x -2.4) use a negative off and a positive on; the right-side
            // ones (x 2.4 and 2.2) use the reverse.
            Ui.but_Exit = Move("Exit", -2.4f, -1.2f, true, -0.6f, 0.4f, true);
            Ui.but_Score = Move("Score", 2.4f, -1.2f, true, 0.6f, -0.4f, true);
            Ui.but_Site = Move("Site", 2.4f, -0.6f, true, 0.6f, -0.4f, true);
            Ui.but_BackToMenu = Move("Back", -2.4f, 1.3f, true, -0.6f, 0.4f, true);
            Ui.m_coin_Shop = Move("CoinShop", 2.2f, 1.3f, true, 0.8f, -0.6f, true);
            Ui.m_Bus_Progressor = Move("BusProgress", 0, 1.35f, false, 0.5f, -0.25f, true);
            // A screen sends Back away as it switches and the next calls it back in the middle of
            // the fade (0.75 s): by then it must have begun to leave, or it stays away.
            Ui.but_BackToMenu.f_startDelay = 0.25f;
            Sm.m_Back_Button = B.Button(Ui.but_BackToMenu.gameObject, null, "BackButton");
        }

        /// <summary>The coin box in the shop button and the pool of flying coins.</summary>
        static void Coins()
        {
            Coin_Manager c = Make<Coin_Manager>("Coins", SceneTr);
            Transform shop = Ui.m_coin_Shop.transform;
            c.m_Shop_Point = B.Go("ShopPoint", shop, 0, 0, -1).transform;
            GameObject icon = B.Go("CoinIcon", shop);
            B.Sprite(icon);
            c.m_Coin_Scale = B.Scaler(icon, B.Pulse(), B.Pulse());
            c.m_Coin_PS = icon.AddComponent<ParticleSystem>();
            c.m_TextCoins = B.Text("Coins", shop, 0.3f, 0);
            c.m_Text_Scale = B.Scaler(c.m_TextCoins.gameObject, B.Pulse(), B.Pulse());
            c.m_Coins = new MovePosToPoint[10];
            for (int i = 0; i < c.m_Coins.Length; i++)
            {
                MovePosToPoint m = Make<MovePosToPoint>("Coin_" + i, SceneTr, 0, 0, -1);
                m.m_SpriteRender = B.Sprite(m.gameObject);
                m.m_PS_obj = B.Go("Coin_" + i + "_PS", m.transform);
                m.b_AutoDisable = true;
                m.f_Move_force = 2.4f;
                c.m_Coins[i] = m;
            }
        }

        static void Games()
        {
            Game1();
            Game2();
            Game3();
            Game4();
            Game5();
            Game6();
            Game7();
            Game8();
            Game9();
            Game10();
            Game11();
            Game12();
        }
    }
}
