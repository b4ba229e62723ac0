using System.Collections;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class Scene_Manager : MonoBehaviour
{
    public static Scene_Manager insta;

    [HideInInspector] [SerializeField] public xCorrection[] _corr;

    [HideInInspector] [SerializeField] public GameObj_Base[] _GOs;
    [HideInInspector] [SerializeField] public Game_Manager[] _scenes;
    [HideInInspector] [SerializeField] public SpriteObjAnimation[] _sprite_anims;

    [SerializeField] ButtonAdsBuy mc_buttonAdsBuy = null; //Speacial IAP button

    //Global scripts
    public SoundManager m_sound_manager;

    public Transform m_AnchorLeft;
    public Transform m_AnchorRight;

    public Transform m_AnchorCenterUp;

    public FadeScript m_fader;
    public InputClass m_InputClass;
    public InputRaycast m_InputRaycast;
    public Find m_Find;
    public TouchItemControl m_itemController;

    [HideInInspector] public Game_Manager m_current_manager;

    //Start GameObjects
    public Game_LevelEndSalut m_FinalSalut;
    public GameObject m_Stars_PS_Fullscreen;
    public GameObject m_Stars_PS_Local;

    public GameObject m_Stars_PS_Item_Place1;
    public GameObject m_Stars_PS_Item_Place2;

    public GameObject m_Animal_Dust_PS;
    public GameObject m_Animal_Dust_PS_2;

    public ParticleSystem m_Animal_ps;
    ParticleSystem.ShapeModule m_animal_shape;

    public ParticleSystem m_Animal_ps_2;
    ParticleSystem.ShapeModule m_animal_shape_2;

    public GameObject m_Animal_Food_PS;
    public GameObject m_Animal_Clear_PS;
    public GameObject m_Animal_Remont_PS;

    public GameObject m_NoAds_Button;

    public GameObject m_MainMenu;
    public Game_Manager m_MainMenu_manager;

    public GameObject m_Choose_Section;
    public Game_Manager m_ChooseSelect_manager;

    public GameObject m_Choose_Animal;
    public Game_Manager m_ChooseAnimal_manager;

    public GameObject m_Game_1_Bear;
    public Game_Manager m_Game_1_manager;

    public GameObject m_Game_2_Gepard;
    public Game_Manager m_Game_2_manager;

    public GameObject m_Game_3_Lion;
    public Game_Manager m_Game_3_manager;

    public GameObject m_Game_4_Elephant;
    public Game_Manager m_Game_4_manager;

    public GameObject m_Game_5_Monkeys;
    public Game_Manager m_Game_5_manager;

    public GameObject m_Game_6_Rhino;
    public Game_Manager m_Game_6_manager;

    public GameObject m_Game_7_Frog;
    public Game_Manager m_Game_7_manager;

    public GameObject m_Game_8_Pinguin;
    public Game_Manager m_Game_8_manager;

    public GameObject m_Game_9_Dolphin;
    public Game_Manager m_Game_9_manager;

    public GameObject m_Game_10_Turtle;
    public Game_Manager m_Game_10_manager;

    public GameObject m_Game_11_Snake;
    public Game_Manager m_Game_11_manager;

    public GameObject m_Game_12_Croco;
    public Game_Manager m_Game_12_manager;

    [HideInInspector] public GameObject m_old_Scene;
    [HideInInspector] public GameObject m_new_Scene;

    public ButtonBase m_Back_Button;

    public bool b_CollectObjects;

    private EMusic lastTrack;

    //Middle time scene
    public float fadeStartEnd = 1.0f;
    public float fadeMiddle = 0.75f;

    public float time_AutoActivate_Back_Button = 2.0f;

    void Awake() { insta = this; }

    void Start()
    {
        if (!Application.isPlaying) { return;}
        m_itemController.gameObject.SetActive(false);
        m_FinalSalut.gameObject.SetActive(false);

        m_Stars_PS_Fullscreen.SetActive(false);
        m_Stars_PS_Local.SetActive(false);
        m_animal_shape = m_Animal_ps.shape;
        m_animal_shape_2 = m_Animal_ps_2.shape;

        m_Animal_Dust_PS.SetActive(false);
        m_Animal_Dust_PS_2.SetActive(false);

        m_Animal_Food_PS.SetActive(false);
        m_Animal_Clear_PS.SetActive(false);
        m_Animal_Remont_PS.SetActive(false);

        m_fader.gameObject.SetActive(true);
        m_fader.Init(1.0f);

        m_MainMenu.SetActive(false);
        m_Choose_Section.SetActive(false);
        m_Choose_Animal.SetActive(false);

        //Hide others scenes
        m_Game_1_Bear.SetActive(false);
        m_Game_2_Gepard.SetActive(false);
        m_Game_3_Lion.SetActive(false);
        m_Game_4_Elephant.SetActive(false);
        m_Game_5_Monkeys.SetActive(false);
        m_Game_6_Rhino.SetActive(false);
        m_Game_7_Frog.SetActive(false);
        m_Game_8_Pinguin.SetActive(false);
        m_Game_9_Dolphin.SetActive(false);
        m_Game_10_Turtle.SetActive(false);
        m_Game_11_Snake.SetActive(false);
        m_Game_12_Croco.SetActive(false);

        InitAllSceneManagers();

        //Enabla activate game for first scene
        m_new_Scene = m_MainMenu;

        //First music
        lastTrack = EMusic.none;
        SwitchMiddle(true);

        //Start managers
        if( YManager.Create() )
        {
            mc_buttonAdsBuy.Init();

            YFirebase.Init();

            YPurchaseBridge.Create();
        }
    }

    void InitAllSceneManagers()
    {
        m_Find.Init();
        m_InputClass.Init();

        for(int i=0; i<_corr.Length; i++)
        {
            _corr[i].Init();
        }

        for(int i=0; i<_GOs.Length; i++)
        {
            if (_GOs[i] != null)
            {
                _GOs[i].Init();
            }
        }

        for(int i=0; i<_scenes.Length; i++)
        {
            _scenes[i].Init();
        }

        for(int i=0; i<_sprite_anims.Length; i++)
        {
            _sprite_anims[i].Init();
        }

        m_sound_manager.Initwake();

        //Stop other sistems
        m_Stars_PS_Item_Place1.SetActive(false);
        m_Stars_PS_Item_Place2.SetActive(false);

        //Init managers of All scene
        UI_Manager.insta.Init_AtStart();
        Fingers_Manager.insta.Init_AtStart();

        //Manager for animals
        Animals_Manager.insta.LoadAnimalsProgress();

        //Manager for coins
        Coin_Manager.insta.Init_AtStart();

        //Manage Share and Pause manager
        Final_Panel_Manger.insta.Init_AtStart();

        //Never sleep mode (not sleep when app runs)
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    IEnumerator ICheck_Purchased()
    {
        yield return null;
    }

    public void StartFade(float alpha, float _time)
    {
        m_fader.StartFade(alpha, _time);
    }

    public void StartFade(float alpha)
    {
        m_fader.StartFade(alpha, (m_old_Scene == null || m_new_Scene == null) ? fadeStartEnd : fadeMiddle);
    }

    public void SwitchScene(GameObject _old, GameObject _new)
    {
        if (_new.name == "01_Start_Screen")
        {
            ButtonAdsBuy.mc_this.ShowButton();
        }
        else
        {
            ButtonAdsBuy.mc_this.HideButton();
        }

        BlockControlCollider(true);

        StartCoroutine(m_sound_manager.ISoundsFade(fadeMiddle - 0.05f - m_sound_manager.time_fade_sound));
        //Switch sreens
        m_old_Scene = _old;
        m_new_Scene = _new;

        m_fader.AddCBFunc(this, "SwitchMiddle2");
        StartFade(1.0f);

        bool b_notSwitchMusic = false;

        if ((_new == m_Choose_Animal || _new == m_Choose_Section) && (_old == m_Choose_Section || _old == m_Choose_Animal) || _old == _new)
        {
            b_notSwitchMusic = true;
        }
        if (!b_notSwitchMusic)
        {
            StartCoroutine(m_sound_manager.IAudioFade(false));
        }
    }

    void SwitchMiddle2()
    {
        SwitchMiddle(false);
    }

    void SwitchMiddle(bool _isFirst)
    {
        //make position of main camera normal
        Camera.main.transform.position = new Vector3(0, 0, -10);
        m_Stars_PS_Fullscreen.transform.position = new Vector3(0, 0, m_Stars_PS_Fullscreen.transform.position.z);
        if (m_Animal_Dust_PS.activeSelf) { m_Animal_Dust_PS.SetActive(false); }
        if (m_Animal_Dust_PS_2.activeSelf) { m_Animal_Dust_PS_2.SetActive(false); }

        if (UI_Manager.insta != null)
        {
            UI_Manager.insta.transf.SetParent(transform);
        }

        if (Final_Panel_Manger.insta != null)
        {
            Final_Panel_Manger.insta.PanelOff();
        }

        CheckBackButton(m_old_Scene, m_new_Scene);

        if (m_old_Scene != null)
        {
            m_old_Scene.SetActive(false);
        }

        m_FinalSalut.Off_Objects();
        MiddleScene(_isFirst);

        m_sound_manager.SetDefaultVolume();

        //Turn game 
        if (m_new_Scene != null)
        {
            m_new_Scene.SetActive(true);

            if (m_new_Scene == m_MainMenu)
            {
                m_MainMenu_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Choose_Section)
            {
                m_ChooseSelect_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Choose_Animal)
            {
                m_ChooseAnimal_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_1_Bear)
            {
                m_Game_1_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_2_Gepard)
            {
                m_Game_2_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_3_Lion)
            {
                m_Game_3_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_4_Elephant)
            {
                m_Game_4_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_5_Monkeys)
            {
                m_Game_5_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_6_Rhino)
            {
                m_Game_6_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_7_Frog)
            {
                m_Game_7_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_8_Pinguin)
            {
                m_Game_8_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_9_Dolphin)
            {
                m_Game_9_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_10_Turtle)
            {
                m_Game_10_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_11_Snake)
            {
                m_Game_11_manager.Init_AtStart();
            }
            else if (m_new_Scene == m_Game_12_Croco)
            {
                m_Game_12_manager.Init_AtStart();
            }

        }

        m_fader.AddCBFunc(this, "NewEnableControl");

        StartFade(0);

        //Switch Music track
        SetNewTrack(m_new_Scene);
    }

    void MiddleScene(bool _isFirst)
    {

        if (!_isFirst)
        {
            print("REKLAMA here");
            YSupport.InterstitialShow();
        }

        m_itemController.m_follow_Item = null;
        m_itemController.gameObject.SetActive(false);

        Fingers_Manager.insta.HideFingers();

        //delete unused assets
        Resources.UnloadUnusedAssets();
    }

    void NewEnableControl()
    {
        BlockControlCollider(false);
        m_new_Scene.GetComponent<Game_Manager>().ActivateControl();
    }

    public void BlockControlCollider(bool value)
    {
        if (m_fader.m_collider != null)
        {
            m_fader.m_collider.enabled = value;
        }
    }

    //Set Back button on screen

    public void BackGameButton(MonoBehaviour _script)
    {
        m_Back_Button.m_receiver = _script;
        m_Back_Button.Obj.SetActive(true);
    }

    void CheckBackButton(GameObject _old, GameObject _new)
    {
        if (m_new_Scene.GetInstanceID() != m_MainMenu.GetInstanceID())
        {
            m_Back_Button.gameObject.SetActive(true);
        }
        else
        {
            m_Back_Button.gameObject.SetActive(false);
        }
    }

    //FinalSalut

    public void FinalSalut()
    {
        m_FinalSalut.gameObject.SetActive(true);
        m_FinalSalut.Initilization();
        m_FinalSalut.SpawnEffect(0.25f, 15, 5);
    }

    public void ItemPlaced(Vector3 _pos, Transform _parent, ESound _magic)
    {
        if (!m_Stars_PS_Item_Place1.activeSelf)
        {
            m_Stars_PS_Item_Place1.transform.SetParent(_parent);
        }
        else if (!m_Stars_PS_Item_Place2.activeSelf)
        {
            m_Stars_PS_Item_Place2.transform.SetParent(_parent);
        }

        ItemPlaced(_pos, _magic);
    }

    public void ItemPlaced(Vector3 _pos, ESound _magic)
    {
        if (!m_Stars_PS_Item_Place1.activeSelf)
        {
            m_Stars_PS_Item_Place1.transform.position = _pos + new Vector3(0, 0, -1);
            m_Stars_PS_Item_Place1.SetActive(true);
        }
        else if (!m_Stars_PS_Item_Place2.activeSelf)
        {
            m_Stars_PS_Item_Place2.transform.position = _pos + new Vector3(0, 0, -1);
            m_Stars_PS_Item_Place2.SetActive(true);
        }

        m_sound_manager.PlaySound(_magic);
    }

    public void Animal_Dust_Placed(Vector3 _pos, ENeeds_Type _m_Type, float _timeBlock)
    {
        BlockControlCollider(true);

        if (!m_Animal_Dust_PS.activeSelf)
        {
            m_animal_shape.scale = new Vector3(0.55f, 0.65f, 0.1f);
            m_Animal_Dust_PS.transform.position = _pos + new Vector3(0, 0.3f, -1);
            m_Animal_Dust_PS.SetActive(true);
        }
        else if (!m_Animal_Dust_PS_2.activeSelf)
        {
            m_animal_shape_2.scale = new Vector3(0.55f, 0.65f, 0.1f);
            m_Animal_Dust_PS_2.transform.position = _pos + new Vector3(0, 0.3f, -1);
            m_Animal_Dust_PS_2.SetActive(true);
        }
        else
        {
            m_animal_shape.scale = new Vector3(0.55f, 0.65f, 0.1f);
            m_Animal_Dust_PS.SetActive(false);
            m_Animal_Dust_PS.transform.position = _pos + new Vector3(0, 0.3f, -1);
            m_Animal_Dust_PS.SetActive(true);
        }

        if (_m_Type == ENeeds_Type._food)
        {
            m_Animal_Food_PS.transform.position = _pos + new Vector3(0, 0.3f, -0.75f);
            m_Animal_Food_PS.SetActive(true);
        }
        else if (_m_Type == ENeeds_Type._cleaning)
        {
            m_Animal_Clear_PS.transform.position = _pos + new Vector3(0, 0.3f, -0.75f);
            m_Animal_Clear_PS.SetActive(true);
        }
        else if (_m_Type == ENeeds_Type._remont)
        {

            m_Animal_Remont_PS.transform.position = _pos + new Vector3(0, 0.3f, -0.75f);
            m_Animal_Remont_PS.SetActive(true);
        }

        SoundManager.insta.PlaySound(ESound.s_Dust_Cloud_1);

        StartCoroutine(IDelayedUnblock(_timeBlock));
    }

    IEnumerator IDelayedUnblock(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        BlockControlCollider(false);
    }


    public void Animal_Dust_Hide(Vector3 _pos, Vector3 _offset, GameObject _obj, Vector3 _shape_scale)
    {
        if (!m_Animal_Dust_PS.activeSelf)
        {
            m_animal_shape.scale = _shape_scale;
            m_Animal_Dust_PS.transform.position = _pos + _offset;
            m_Animal_Dust_PS.SetActive(true);
        }
        else if (!m_Animal_Dust_PS_2.activeSelf)
        {
            m_animal_shape_2.scale = _shape_scale;
            m_Animal_Dust_PS_2.transform.position = _pos + _offset;
            m_Animal_Dust_PS_2.SetActive(true);
        }
        else
        {
            m_animal_shape.scale = _shape_scale;
            m_Animal_Dust_PS.SetActive(false);
            m_Animal_Dust_PS.transform.position = _pos + _offset;
            m_Animal_Dust_PS.SetActive(true);
        }

        SoundManager.insta.PlaySound(ESound.s_Dust_Cloud_2);
        StartCoroutine(IDelayedHideAnimal(_obj));
    }

    IEnumerator IDelayedHideAnimal(GameObject _obj)
    {
        yield return new WaitForSeconds(1.5f);
        _obj.SetActive(false);
    }

    void SetNewTrack(GameObject _new)
    {
        EMusic newTrack = lastTrack;

        if (_new == m_MainMenu)
        {
            newTrack = EMusic.mainMenu;
        }
        else if (_new == m_Choose_Section)
        {
            newTrack = EMusic.choose;
        }
        else if (_new == m_Choose_Animal)
        {
            newTrack = EMusic.choose;
        }
        else if (_new == m_Game_1_Bear)
        {
            newTrack = EMusic.game1;
        }
        else if (_new == m_Game_2_Gepard)
        {
            newTrack = EMusic.game2;
        }
        else if (_new == m_Game_3_Lion)
        {
            newTrack = EMusic.game3;
        }
        else if (_new == m_Game_4_Elephant)
        {
            newTrack = EMusic.game4;
        }
        else if (_new == m_Game_5_Monkeys)
        {
            newTrack = EMusic.game5;
        }
        else if (_new == m_Game_6_Rhino)
        {
            newTrack = EMusic.game6;
        }
        else if (_new == m_Game_7_Frog || _new == m_Game_9_Dolphin || _new == m_Game_11_Snake)
        {
            newTrack = EMusic.game7;
        }
        else if (_new == m_Game_8_Pinguin || _new == m_Game_10_Turtle || _new == m_Game_12_Croco)
        {
            newTrack = EMusic.game8;
        }

        if (lastTrack != newTrack)
        {
            m_sound_manager.StartTrack(newTrack, lastTrack);
            lastTrack = newTrack;
        }
    }

    void f_CollectAllObjects()
    {
        _corr = Resources.FindObjectsOfTypeAll<xCorrection>();
        _GOs = Resources.FindObjectsOfTypeAll<GameObj_Base>();
        _scenes = Resources.FindObjectsOfTypeAll<Game_Manager>();
        _sprite_anims = Resources.FindObjectsOfTypeAll<SpriteObjAnimation>();

        //fill _all_GameObject in Game_Manager scripts
        for(int i=0; i<_scenes.Length; i++)
        {
            _scenes[i].m_all_GameObj = _scenes[i].GetComponentsInChildren<GameObj_Base>(true);
        }
    }

    //-- -- -- -- -- -- -- -- -- -- -- -- 
    //------------------------------------
#if UNITY_EDITOR
    public void Init_AtEditor()
    {
        if (b_CollectObjects)
        {
            b_CollectObjects = false;
            f_CollectAllObjects();
        }
    }
#endif
    //------------------------------------
    //==========

}
