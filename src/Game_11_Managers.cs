/*
 * Runs the snake level loop. At start it resets the snake, builds the first map and sets the
 * snake's fruit target from the generator's level settings. When the snake reports Taken, it shows
 * the arrow and opens the gate. StartTouch then fades out, generates the next level, resyncs the
 * snake's target and level, fades back in and restarts the snake. JobComplite opens the final
 * panel, and BackButton undoes the input and parenting changes made earlier.
 */
using UnityEngine;
using System.Collections;

public class Game_11_Managers : Game_Manager {
    public g11_Snake_Line m_Snake;
    public Game_11_Level_Generator m_Generator;
    public SinColor m_Arrow_Blinker;
    public SinColor m_Arrow_Blinker_2;

    public override void Init_AtStart() {
        //М_Snake
        m_Snake.InitLevel_Zero();
        //Других менеджеров
        base.Init_AtStart();
        //Скрытие маркеров
        m_Arrow_Blinker.Obj.SetActive(false);
        // The arrow and UI are parented to the camera so they follow it; BackButton later
        // reattaches the arrow to this object.
        m_Arrow_Blinker.transf.SetParent(Camera.main.transform);
        UI_Manager.insta.transf.SetParent(Camera.main.transform);
        //генератор
        m_Generator.GenerateMap();
        m_Snake.i_Fruit_taken = 0;
        // Reads m_current_level_info, so it must come after GenerateMap, which sets it.
        m_Snake.Target_Fruits_Count(m_Generator.m_current_level_info._food_count);
    }

    public override void ActivateControl() {
        StartCoroutine("IHelp1");
    }
    private IEnumerator IHelp1() {
        yield return new WaitForSeconds(0.5f);
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }
    public override void StartGame() {
        StartCoroutine("IHelp2");
    }
    private IEnumerator IHelp2() {
        yield return new WaitForSeconds(0.25f);
        m_Snake.Initilization();
        yield return new WaitForSeconds(0.75f);
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[1]);
    }

    public override void Taken() {
        m_Arrow_Blinker.transf.localPosition = m_Arrow_Blinker.m_Offset;
        m_Arrow_Blinker.Obj.SetActive(true);
        m_Arrow_Blinker.Play();
        m_Arrow_Blinker_2.Play();
        m_Generator.DeblockGate();
    }

    public override void StartTouch() {
        m_Arrow_Blinker.Obj.SetActive(false);
        StartCoroutine("IFruitsTaken");
    }
    private IEnumerator IFruitsTaken() {
        //Останавливаем сток
        InputClass.insta.RemoveController(m_Snake);
        //Прячем кнопку:
        UI_Manager.insta.but_BackToMenu.GetAway();
        //ждем
        yield return new WaitForSeconds(1.5f);
        //стартуем фейд
        Scene_Manager.insta.m_fader.ClearCB();
        // The map swap below happens only after waiting the full fade time, while the screen is
        // covered.
        Scene_Manager.insta.m_fader.StartFade(1, time_start);
        yield return new WaitForSeconds(time_start);
        //зачищаем треки
        //Сносим трек
        m_Snake.StopMove();
        //Генерируем новую карту
        m_Generator.NextLevel();
        //ставим кол-во фруктов
        m_Snake.Target_Fruits_Count(m_Generator.m_current_level_info._food_count);
        //ставим уровень
        m_Snake.i_Level = m_Generator.i_current_level;
        //Закрываем салюты
        Scene_Manager.insta.m_FinalSalut.Off_Objects();
        //открываем фейд
        Scene_Manager.insta.m_fader.StartFade(0, time_start);
        //включаем змейку
        m_Snake.Init_AtStart();
        // The camera goes back to its start point, and the camera-parented arrow and UI move with
        // it.
        Camera.main.transform.position = new Vector3(0, 0, -10);
        yield return new WaitForSeconds(time_start);
        //возвращаем кнопку
        UI_Manager.insta.but_BackToMenu.GetOn();
        yield return new WaitForSeconds(0.25f);
        //запускаем змейку
        m_Snake.Initilization();
    }
    public override void JobComplite() {
        m_Arrow_Blinker.Obj.SetActive(false);
        StartCoroutine("IDelayedFinish");
    }
    private IEnumerator IDelayedFinish() {
        Scene_Manager.insta.BlockControlCollider(true);
        yield return new WaitForSeconds(1.5f);
        if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf) {
            Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
        }
        // Passes the snake's coin and fruit counts to the panel.
        Final_Panel_Manger.insta.StartPanel(this, m_Snake.i_Coin_taken, true, m_Snake.i_Fruit_taken, 4, false, 0);
    }
    public override void Complite(string _string, bool _value) {
        // Only the falldown_panel result is handled: false finishes the game, and true switches
        // the scene from this object to itself.
        if (_string == "falldown_panel") {
            if (!_value) {
                FinishGame();
            } else {
                Scene_Manager.insta.SwitchScene(this.gameObject, this.gameObject);
            }
        }
    }

    public override void FinishGame() {
        base.FinishGame();
        StartCoroutine(IFinishGame());
    }
    IEnumerator IFinishGame() {
        yield return new WaitForSeconds(time_finish);
        // Waits time_finish before running the same cleanup as the back button.
        BackButton();
    }

    public override void BackButton() {
        m_Snake.StopMove();
        InputClass.insta.RemoveController(m_Snake);
        UI_Manager.insta.but_BackToMenu.GetAway();

        m_Arrow_Blinker.transf.SetParent(transform);
        m_Arrow_Blinker.Obj.SetActive(false);

        base.BackButton();
    }
}
