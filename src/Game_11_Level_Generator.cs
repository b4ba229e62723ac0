/*
 * Builds each level of a grid map by reusing pooled stones, bushes and foods. GenerateMap hides
 * every pooled item, marks all cells free and computes their world positions from the bottom-left
 * corner, reserves a fixed strip of cells, and picks the level settings. It then places bushes,
 * stones and foods in that order on the shared free-cell grid. Each placer draws random free
 * cells, logs what it took in shared scratch lists, and redoes its whole layout when two of its
 * items are too close. Stones still unused afterwards fill the block points; DeblockGate later
 * removes them and spawns coins after a delay. Init must run before GenerateMap, because it
 * allocates the grids and the block array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game_11_Level_Generator : GameObj_Base {
    public Vector2Int m_cells_size = new Vector2Int(5, 5);
    public float m_cell_step = 0.5f;
    public Transform m_Left_Bottom_Coner;
    /// <summary>
    /// True means the cell is free; placers set it false when they occupy it, and OnDrawGizmos
    /// shows the same flags.
    /// </summary>
    private bool[,] b_Cells;
    /// <summary>
    /// World position of each cell, rebuilt by every GenerateMap call.
    /// </summary>
    private Vector3[,] v_CellsPos;
    
    /// <summary>
    /// Minimum centre distances between two items of the same kind; a smaller gap makes that placer
    /// redo its layout. Items of different kinds are never compared with each other.
    /// </summary>
    private float f_Min_Stone_Distance = 0.49f;
    private float f_Min_Bush_Distance = 0.75f;
    private float f_Min_Food_Distance = 0.49f;

    /// <summary>
    /// Scratch lists shared by the three placers, each of which clears them at its start. They hold
    /// the still-hidden pool items to draw from, the items placed in the current attempt, and the
    /// cells those items took, so a failed attempt can free them again.
    /// </summary>
    private List<g11_obstacle> m_obst_temp = new List<g11_obstacle>();
    private List<g11_obstacle> m_obst_current = new List<g11_obstacle>();
    private List<Vector2Int> m_cells_temp = new List<Vector2Int>();

    public Transform[] m_Block_Points;
    /// <summary>
    /// Stones placed on the block points by the last GenerateMap; DeblockGate destroys each entry,
    /// so the pool needs enough spare stones to fill every point.
    /// </summary>
    private g11_obstacle[] m_Blocks;

    public C11LevelInfo[] m_LevelInfos;

    public g11_obstacle[] m_Stones;
    public g11_obstacle[] m_Bushes;
    public g11_obstacle[] m_Foods;
    public g1_Coin[] m_Coins;

    public Transform[] m_coins_points;

    [HideInInspector]
    public int i_current_level;
    [HideInInspector]
    public C11LevelInfo m_current_level_info;

    public AudioClip a_OpenLevel;

    public override void Init() {
        // Sized from m_cells_size, so changing the size after Init leaves the arrays at the old
        // size.
        b_Cells = new bool[m_cells_size.x, m_cells_size.y];
        v_CellsPos = new Vector3[m_cells_size.x, m_cells_size.y];
        m_Blocks = new g11_obstacle[m_Block_Points.Length];
    }
    public override void Init_AtStart() {
        i_current_level = 0;
    }

    public void NextLevel() {
        // Incremented before generating, so the new level's settings are chosen from m_LevelInfos
        // by the new index.
        i_current_level += 1;
        GenerateMap();
    }

    public void GenerateMap() {
        // Hides every pooled item first; the placers below treat only inactive items as available,
        // so this hands the whole pool back to them.
        for (int i = 0; i < m_Stones.Length; i++) {
            m_Stones[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Bushes.Length; i++) {
            m_Bushes[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Foods.Length; i++) {
            m_Foods[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Coins.Length; i++) {
            m_Coins[i].Obj.SetActive(false);
        }
        //Заполнение сетки ячеек карты
        for (int i = 0; i < m_cells_size.x; i++) {
            for (int j = 0; j < m_cells_size.y; j++) {
                b_Cells[i, j] = true;
                v_CellsPos[i, j] = m_Left_Bottom_Coner.position + new Vector3(i * m_cell_step, j * m_cell_step, 0);
            }
        }
        //Отключение обязательных для генерации ячеек
        b_Cells[4, 5] = false;
        b_Cells[4, 6] = false;
        b_Cells[4, 7] = false;
        b_Cells[4, 8] = false;
        b_Cells[4, 9] = false;
        //Определение свойств уровня
        for (int t = 0; t < m_LevelInfos.Length; t++) {
            if (i_current_level >= m_LevelInfos[t]._range.x && i_current_level <= m_LevelInfos[t]._range.y) {
                m_current_level_info = m_LevelInfos[t];
                break;
            }
        }
        //Обработка кустов
        GenerateBushes();
        //Обработка камней
        GenerateStones();
        //Обработка конфет
        GenerateFoods();

        //Заполнение блоков
        int _Counter = 0;
        // Stones left hidden after GenerateStones are put on the block points in order and
        // recorded in m_Blocks; the loop stops once every point has one.
        int _max = m_Block_Points.Length;
        for (int i = 0; i < m_Stones.Length; i++) {
            if (!m_Stones[i].Obj.activeSelf) {
                m_Stones[i].transf.position = m_Block_Points[_Counter].position + m_Stones[i].m_Offset;
                m_Stones[i].transf.localScale = Vector3.one;
                m_Stones[i].Obj.SetActive(true);
                m_Blocks[_Counter] = m_Stones[i];
                _Counter++;
                if (_Counter >= _max) {
                    break;
                }
            }
        }
    }

    private void GenerateStones() {
        // A failed distance check jumps back to retry_layout at most 5 times, so there are up to 6
        // layouts; the sixth is kept even if stones are too close.
        int _retries = 0;

    retry_layout:
        int _obstacle_size = Mathf.RoundToInt(Random.Range(m_current_level_info._obstacle_count.x, m_current_level_info._obstacle_count.y));

        //Clear visible and ready to use obstacles
        m_obst_temp.Clear();
        m_obst_current.Clear();
        m_cells_temp.Clear();

        //Добавление объектов исользунмых камней
        for (int i = 0; i < m_Stones.Length; i++) {
            if (!m_Stones[i].Obj.activeSelf) {
                m_obst_temp.Add(m_Stones[i]);
            }
        }

        // Each stone needs a free cell and a hidden stone. If the count exceeds the free cells the
        // pick loop never ends, and if it exceeds the pool the index goes out of range.
        while (_obstacle_size > 0) {

        pick_cell:
            //Заполнение сетки позиций камней
            int _x = Random.Range(1, m_cells_size.x - 2);
            int _y = Random.Range(1, m_cells_size.y - 2);
            if (!b_Cells[_x, _y]) {
                // Redraws until a free cell comes up.
                goto pick_cell;
            }
            // Scales a random value by the last index and rounds it, giving 0 to Count - 1; the
            // two end indices are half as likely as the others.
            int _OTindex = Mathf.RoundToInt(Random.value * (m_obst_temp.Count - 1));
            m_obst_temp[_OTindex].transf.position = v_CellsPos[_x, _y] + m_obst_temp[_OTindex].m_Offset;
            m_obst_temp[_OTindex].transf.localScale = Vector3.one;
            m_obst_temp[_OTindex].Obj.SetActive(true);

            //Запись активных
            m_obst_current.Add(m_obst_temp[_OTindex]);
            //Очистка не активных
            m_obst_temp.RemoveAt(_OTindex);
            //Генерация сетки камней
            b_Cells[_x, _y] = false;

            //Trash stuff for cells
            m_cells_temp.Add(new Vector2Int(_x, _y));
            _obstacle_size--;
        }

        //Проверка дистанции камней
        bool _isOK = true;
        // Compares every ordered pair of placed stones and stops at the first pair closer than
        // f_Min_Stone_Distance.
        for (int i = 0; i < m_obst_current.Count; i++) {
            for (int j = 0; j < m_obst_current.Count; j++) {
                if (i != j) {
                    if ((m_obst_current[i].transf.position - m_obst_current[j].transf.position).magnitude < f_Min_Stone_Distance) {
                        _isOK = false;
                        break;
                    }
                }
            }
            if (!_isOK) {
                break;
            }
        }

        if (!_isOK && _retries < 5) {
            // Hides every active stone. At this point those are only the stones placed by this
            // attempt, since GenerateMap hid the pool and block stones are placed later. Their
            // cells are then freed before the next attempt.
            for (int i = 0; i < m_Stones.Length; i++) {
                if (m_Stones[i].Obj.activeSelf) {
                    m_Stones[i].Obj.SetActive(false);
                }
            }
            //Trash stuff for cells
            for (int i = 0; i < m_cells_temp.Count; i++) {
                b_Cells[m_cells_temp[i].x, m_cells_temp[i].y] = true;
            }
            _retries++;
            goto retry_layout;
        }
    }

    private void GenerateBushes() {
        int _retries = 0;

    retry_layout:
        int _bush_size = Mathf.RoundToInt(Random.Range(m_current_level_info._bush_count.x, m_current_level_info._bush_count.y));

        //Clear visible and ready to use obstacles
        m_obst_temp.Clear();
        m_obst_current.Clear();
        m_cells_temp.Clear();

        //Добавление объектов исользунмых кустов
        for (int i = 0; i < m_Bushes.Length; i++) {
            if (!m_Bushes[i].Obj.activeSelf) {
                m_obst_temp.Add(m_Bushes[i]);
            }
        }

        while (_bush_size > 0) {

        pick_cell:
            //Заполнение сетки позиций кустов
            int _x = Random.Range(0, m_cells_size.x - 1);
            int _y = Random.Range(0, m_cells_size.y - 1);
            if (!b_Cells[_x, _y] || !b_Cells[_x + 1, _y] || !b_Cells[_x + 1, _y + 1] || !b_Cells[_x, _y + 1]) {
                goto pick_cell;
            }
            int _OTindex = Mathf.RoundToInt(Random.value * (m_obst_temp.Count - 1));
            // The bush sits at the centre of its block, halfway between corner cells (x, y) and (x
            // + 1, y + 1); with a step of 0.5 it lands 0.25 right of and above cell (x, y).
            m_obst_temp[_OTindex].transf.position = (v_CellsPos[_x, _y] + v_CellsPos[_x + 1, _y + 1]) / 2 + m_obst_temp[_OTindex].m_Offset;
            m_obst_temp[_OTindex].Obj.SetActive(true);

            //Запись активных
            m_obst_current.Add(m_obst_temp[_OTindex]);
            //Очистка не активных
            m_obst_temp.RemoveAt(_OTindex);
            //Генерация сетки кустов
            b_Cells[_x, _y] = false;
            b_Cells[_x + 1, _y] = false;
            b_Cells[_x, _y + 1] = false;
            b_Cells[_x + 1, _y + 1] = false;

            //Trash stuff for cells
            m_cells_temp.Add(new Vector2Int(_x, _y));
            m_cells_temp.Add(new Vector2Int(_x + 1, _y));
            m_cells_temp.Add(new Vector2Int(_x, _y + 1));
            m_cells_temp.Add(new Vector2Int(_x + 1, _y + 1));
            _bush_size--;
        }

        //Проверка дистанции кустов
        bool _isOK = true;
        for (int i = 0; i < m_obst_current.Count; i++) {
            for (int j = 0; j < m_obst_current.Count; j++) {
                if (i != j) {
                    if ((m_obst_current[i].transf.position - m_obst_current[j].transf.position).magnitude < f_Min_Bush_Distance) {
                        _isOK = false;
                        break;
                    }
                }
            }
            if (!_isOK) {
                break;
            }
        }

        // Same retry rule as for stones: up to 5 redos, after which the last layout stays.
        if (!_isOK && _retries < 5) {
            for (int i = 0; i < m_Bushes.Length; i++) {
                if (m_Bushes[i].Obj.activeSelf) {
                    m_Bushes[i].Obj.SetActive(false);
                }
            }
            //Trash stuff for cells
            for (int i = 0; i < m_cells_temp.Count; i++) {
                b_Cells[m_cells_temp[i].x, m_cells_temp[i].y] = true;
            }
            _retries++;
            goto retry_layout;
        }
    }

    private void GenerateFoods() {
        int _retries = 0;

    retry_layout:
        int _food_size = m_current_level_info._food_count;

        //Clear visible and ready to use obstacles
        m_obst_temp.Clear();
        m_obst_current.Clear();
        m_cells_temp.Clear();

        //Добавление объектов исользунмых конфет
        for (int i = 0; i < m_Foods.Length; i++) {
            if (!m_Foods[i].Obj.activeSelf) {
                m_obst_temp.Add(m_Foods[i]);
            }
        }

        while (_food_size > 0) {

        pick_cell:
            //Заполнение сетки позиций конфет
            int _x = Random.Range(0, m_cells_size.x - 1);
            int _y = Random.Range(0, m_cells_size.y - 1);
            if (!b_Cells[_x, _y]) {
                goto pick_cell;
            }
            int _OTindex = Mathf.RoundToInt(Random.value * (m_obst_temp.Count - 1));
            m_obst_temp[_OTindex].transf.position = v_CellsPos[_x, _y] + m_obst_temp[_OTindex].m_Offset;
            m_obst_temp[_OTindex].transf.localScale = Vector3.one;
            m_obst_temp[_OTindex].Obj.SetActive(true);

            //Запись активных
            m_obst_current.Add(m_obst_temp[_OTindex]);
            //Очистка не активных
            m_obst_temp.RemoveAt(_OTindex);
            //Генерация сетки конфет
            b_Cells[_x, _y] = false;

            //Trash stuff for cells
            m_cells_temp.Add(new Vector2Int(_x, _y));
            _food_size--;
        }

        //Проверка дистанции конфет
        bool _isOK = true;
        for (int i = 0; i < m_obst_current.Count; i++) {
            for (int j = 0; j < m_obst_current.Count; j++) {
                if (i != j) {
                    if ((m_obst_current[i].transf.position - m_obst_current[j].transf.position).magnitude < f_Min_Food_Distance) {
                        _isOK = false;
                        break;
                    }
                }
            }
            if (!_isOK) {
                break;
            }
        }

        if (!_isOK && _retries < 5) {
            for (int i = 0; i < m_Foods.Length; i++) {
                if (m_Foods[i].Obj.activeSelf) {
                    m_Foods[i].Obj.SetActive(false);
                }
            }
            //Trash stuff for cells
            for (int i = 0; i < m_cells_temp.Count; i++) {
                b_Cells[m_cells_temp[i].x, m_cells_temp[i].y] = true;
            }
            _retries++;
            goto retry_layout;
        }
    }

    public void DeblockGate() {
        // Each recorded block gets ScaledDestroy, then the coins appear through ICoinPlaced.
        for (int i = 0; i < m_Blocks.Length; i++) {
            m_Blocks[i].ScaledDestroy();
        }
        SoundManager.insta.PlaySound(a_OpenLevel);
        StartCoroutine("ICoinPlaced");
    }
    private IEnumerator ICoinPlaced() {
        // After half a second, places one hidden coin on each coin point in order and calls Spawn
        // on it. If fewer coins are hidden than there are points, the remaining points stay empty.
        yield return new WaitForSeconds(0.5f);
        int _count = 0;
        int _countNeeds = m_coins_points.Length;
        for (int i = 0; i < m_Coins.Length; i++) {
            if (!m_Coins[i].Obj.activeSelf) {
                m_Coins[i].transf.position = m_coins_points[_count].position + m_Coins[i].m_Offset;
                m_Coins[i].Spawn();
                _count++;
                if (_count >= _countNeeds) {
                    break;
                }
            }
        }
    }

    void OnDrawGizmos() {
        //Draw the foundation without obstacles
        for (int x = 0; x < m_cells_size.x; x++) {
            for (int y = 0; y < m_cells_size.y; y++) {
                // b_Cells is null until Init runs, so nothing is drawn before that. Positions are
                // recomputed from the corner here rather than read from v_CellsPos.
                if (b_Cells != null) {
                    if (b_Cells[x, y]) {
                        Gizmos.color = Color.green;
                    } else {
                        Gizmos.color = Color.red;
                    }
                    Gizmos.DrawSphere(m_Left_Bottom_Coner.transform.position + new Vector3(x * m_cell_step, y * m_cell_step, 0), 0.025f);
                }
            }
        }
    }
}
