/*
 * Fills one row of the block wall from grids of free slots. ReSet lays out three grids that share
 * a 0.28 column pitch: one line of 7 big slots, two lines of 8 middle slots and three lines of 9
 * small slots. Set_BlockList places up to two big blocks, then up to three middle blocks, then
 * small blocks, and each placement deletes the slots it covers, so later sizes fill only what is
 * left. Block types come from the InGame_Manager level plus random rolls. Depth comes from
 * BlockList_Controller.m_Block_Line_Y, which each fill lowers by 0.003, and because placements
 * consume the grids, ReSet must run before each refill.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockList : MonoBehaviour
{
    /// <summary>
    /// Upgrade levels that raise the bomb, banana and pig odds in Set_BlockList; they are copied
    /// from InGame_Manager in Start or at the first fill, whichever comes first.
    /// </summary>
    private int m_UpGrade_BombBlock_Appear = 0;
    private int m_UpGrade_Banana_Appear = 0;
    private int m_UpGrade_Pig_Appear = 0;
    private DataManager m_DataManager = null;
    private InGame_Manager m_InGame_Manager = null;
    /// <summary>
    /// Pooled Block components reused on every fill. Set_BlockList indexes the big list up to 1,
    /// the middle list up to 2 and this small list up to 25, so they need at least 2, 3 and 26
    /// entries.
    /// </summary>
    public List<Block> m_Block_Big_List = new List<Block>();
    /// <summary>
    /// Free big slot centres, one line at y 0.15.
    /// </summary>
    private List<Vector2> m_Big_Pos_List = new List<Vector2>();
    public List<Block> m_Block_Middle_List = new List<Block>();
    /// <summary>
    /// Free middle slots in two lines at y 0.225 and 0.075. Their x lists are always cut together,
    /// so one index range removes a column from both lines.
    /// </summary>
    private List<List<Vector2>> m_Middle_Pos_List = new List<List<Vector2>>();
    public List<Block> m_Block_List = new List<Block>();
    /// <summary>
    /// Free small slots in three lines at y 0.3, 0.15 and 0, which sit above and below the middle
    /// lines. Middle blocks cut only two of these lines, so the lines can lose different columns.
    /// </summary>
    private List<List<Vector2>> m_Block_Pos_List = new List<List<Vector2>>();
    /// <summary>
    /// Detail types given to the final banana and pig rolls for middle blocks. Awake replaces these
    /// defaults only when a saved selection exists.
    /// </summary>
    private COMMON.eBlockDetailType m_Banana_BlockDetailType = COMMON.eBlockDetailType.eBlock_Item_Banana;
    private COMMON.eBlockDetailType m_Bomb_BlockDetailType = COMMON.eBlockDetailType.eBlock_Item_Bomb;

    private BlockList_Controller m_BlockList_Controller = null;

    /// <summary>
    /// Empties and drops the lists and manager references. Clearing a list only forgets the Block
    /// references; it does not destroy the block objects.
    /// </summary>
    private void OnDestroy()
    {
        // list
        if (m_Block_Big_List != null)
        {
            m_Block_Big_List.Clear();
            m_Block_Big_List = null;
        }
        if (m_Big_Pos_List != null)
        {
            m_Big_Pos_List.Clear();
            m_Big_Pos_List = null;
        }
        if(m_Block_Middle_List != null)
        {
            m_Block_Middle_List.Clear();
            m_Block_Middle_List = null;
        }
        if (m_Middle_Pos_List != null)
        {
            m_Middle_Pos_List.Clear();
            m_Middle_Pos_List = null;
        }
        if(m_Block_List != null)
        {
            m_Block_List.Clear();
            m_Block_List = null;
        }
        if (m_Block_Pos_List != null)
        {
            m_Block_Pos_List.Clear();
            m_Block_Pos_List = null;
        }
        // instance.
        if (m_DataManager != null)
            m_DataManager = null;
        if (m_InGame_Manager != null)
            m_InGame_Manager = null;
        if (m_BlockList_Controller != null)
            m_BlockList_Controller = null;
    }

    private void Awake()
    {
        m_DataManager = DataManager.Shard;

        //Select_Banana is 0번부터 시작
        string _banana_type = m_DataManager.Load_Data("Select_Banana");
        if (_banana_type != null)
        {
            int _banana_int = int.Parse(_banana_type);
            // A saved index n becomes enum value n + 100, so a saved 0 gives 100. Saved text that
            // is not an integer makes int.Parse throw before ReSet runs.
            m_Banana_BlockDetailType = (COMMON.eBlockDetailType)(_banana_int + 100); 
        }

        //Select_Bomb is 0번부터 시작
        string _bomb_type = m_DataManager.Load_Data("Select_Bomb");
        if(_bomb_type != null)
        {
            int _bomb_int = int.Parse(_bomb_type);
            m_Bomb_BlockDetailType = (COMMON.eBlockDetailType)(_bomb_int + 100);
        }

        // Builds the slot grids here because BlockList_Controller.Start may fill this row before
        // this component's own Start.
        ReSet();
    }

    private void Start()
    {
        m_InGame_Manager = InGame_Manager.Shared;
        m_BlockList_Controller = BlockList_Controller.Shared;

        // Upgrade levels are copied once, here or at a first fill before Start, so changes made
        // later in InGame_Manager do not reach this row until it is recreated.
        m_UpGrade_BombBlock_Appear = m_InGame_Manager.m_UpGrade_BombBlock_Appear;
        m_UpGrade_Banana_Appear = m_InGame_Manager.m_UpGrade_Banana_Appear;
        m_UpGrade_Pig_Appear = m_InGame_Manager.m_UpGrade_Pig_Appear;
    }

    /// <summary>
    /// Rebuilds all three grids from scratch. Big x runs from -0.84 to 0.84, middle x from -0.98 to
    /// 0.98 and small x from -1.12 to 1.12, each in steps of 0.28. Every big x therefore matches a
    /// small x, and every middle x lies halfway between two small x values.
    /// </summary>
    public void ReSet()
    {
        m_Big_Pos_List.Clear();
        m_Middle_Pos_List.Clear();
        m_Block_Pos_List.Clear();

        for(int i = 0; i < 7; ++i)
        {
            m_Big_Pos_List.Add(new Vector2((-0.84f + (0.28f * i)), 0.15f));
        }

        for(int i = 0; i < 2; ++i)
        {
            List<Vector2> temp = new List<Vector2>();

            for(int j = 0; j < 8; ++j)
            {
                temp.Add(new Vector2((-0.98f + (0.28f * j)), 0.225f + (-0.15f* i)));
            }

            m_Middle_Pos_List.Add(temp);
        }
        for(int i = 0; i < 3; ++i)
        {
            List<Vector2> temp = new List<Vector2>();

            for (int j = 0; j < 9; ++j)
            {
                temp.Add(new Vector2((-1.12f + (0.28f * j)), 0.3f + (-0.15f* i)));
            }
            m_Block_Pos_List.Add(temp);
        }
    }

    public void Set_BlockList(int _point = 0)
    {
        if (m_InGame_Manager == null)
        {
            // A fill before Start takes the upgrade levels here.
            m_InGame_Manager = InGame_Manager.Shared;
            m_UpGrade_BombBlock_Appear = m_InGame_Manager.m_UpGrade_BombBlock_Appear;
            m_UpGrade_Banana_Appear = m_InGame_Manager.m_UpGrade_Banana_Appear;
            m_UpGrade_Pig_Appear = m_InGame_Manager.m_UpGrade_Pig_Appear;
        }

        if (m_BlockList_Controller == null)
        {
            m_BlockList_Controller = BlockList_Controller.Shared;
        }

        // LevelUp runs once per row fill, before the level is read for this row's types.
        m_InGame_Manager.LevelUp();

        int _level = m_InGame_Manager.Get_Level();

        // Roll out of 300 for the number of big blocks: below 30 gives two (10%), 30 to 69 gives
        // one (about 13%), and anything higher gives none.
        int _bigBlockSpawn = UnityEngine.Random.Range(0, 300);

        int _spawn_Count = 0;

        if (_bigBlockSpawn < 30)
        {
            _spawn_Count = 2;
        }
        else if (_bigBlockSpawn < 70)
        {
            _spawn_Count = 1;
        }

        for (int i = 0; i < _spawn_Count; ++i)
        {
            // Reseeds each pass from the clock mixed with the generator's next value, so passes
            // within one clock tick still roll apart; every later Random call in the game follows.
            Random.InitState((int)System.DateTime.Now.Ticks ^ Random.Range(int.MinValue, int.MaxValue));

            // Indexes only the slots still free, so a second big block can only land where the
            // first left room.
            int _Position = Random.Range(0, m_Big_Pos_List.Count);        
            int _SpecialBlock = Random.Range(0, 1000);

            COMMON.eBlockDetailType _BlockDetailType = COMMON.eBlockDetailType.eBlock_Normal;

            // Bomb chance per mille is 30 plus 5 per bomb upgrade level; for example, upgrade
            // level 2 passes rolls 0 to 39, which is 4%.
            if(_SpecialBlock < (30 + (5* m_UpGrade_BombBlock_Appear)))
            {
                _BlockDetailType = COMMON.eBlockDetailType.eBlock_Bomb;
            }
            else
            {
                // The level picks a tier in blocks of five. Levels 1-5 map to enum values 0-4,
                // 6-10 to 10-14, 11-15 to 20-24, 16-20 to 30-34, 21-25 to 40-44, and higher levels
                // to Jewel_5. For example, level 7 gives 7 - 1 + 5 = 11.
                if(_level <= 5)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1);
                }
                else if(_level <= 10)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 5);
                }
                else if(_level <= 15)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 10);
                }
                else if(_level <= 20)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 15);
                }
                else if(_level <= 25)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 20);
                }
                else
                {
                    _BlockDetailType = COMMON.eBlockDetailType.eBlock_Jewel_5;
                }

                // A 1% gold box roll comes first. From level 16 a 5% black hole roll runs after
                // it, so a black hole overrides a box.
                int _isBox = Random.Range(0, 1000);

                if(_isBox < 10)
                {
                    _BlockDetailType = COMMON.eBlockDetailType.eBlock_GoldBox;
                }

                if(_level >= 16)
                { 
                    int _isBlackHoleActive = Random.Range(0, 1000);
                    if(_isBlackHoleActive < 50)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_BlackHole;
                    }
                }
            }

            // Depth is the row base minus 0.003. Pass i always uses pooled big block i, whatever
            // slot was drawn.
            m_Block_Big_List[i].Set_Block(COMMON.eBlockType.eBlock_Normal_Big, new Vector3(m_Big_Pos_List[_Position].x, m_Big_Pos_List[_Position].y, m_BlockList_Controller.m_Block_Line_Y - 0.003f), _BlockDetailType);

            int _Remove_Ordinal = -1;
            int _Remove_Count_1 = 0;

            // Finds the run of small columns within 0.3 of the big block's x, which at a 0.28
            // pitch is its own column plus one on each side. For example, big x -0.84 takes small
            // x -1.12, -0.84 and -0.56 (indices 0-2). The same index range is cut from all three
            // small lines, which still share columns here because only big blocks have cut them.
            for (int j = 0; j < m_Block_Pos_List[0].Count; ++j)
            {
                if (m_Block_Pos_List[0][j].x >= m_Big_Pos_List[_Position].x - 0.3f)
                {
                    if (m_Block_Pos_List[0][j].x <= m_Big_Pos_List[_Position].x + 0.3f)
                    {
                        if (_Remove_Ordinal < 0)
                        {
                            _Remove_Ordinal = j;
                        }
                        _Remove_Count_1++;
                    }
                }
            }

            m_Block_Pos_List[0].RemoveRange(_Remove_Ordinal, _Remove_Count_1);
            m_Block_Pos_List[1].RemoveRange(_Remove_Ordinal, _Remove_Count_1);
            m_Block_Pos_List[2].RemoveRange(_Remove_Ordinal, _Remove_Count_1);

            int _Remove_Ordinal_Middle_1 = -1;
            int _Remove_Count_2 = 0;

            // Middle columns strictly within 0.56 of the big x are cut from both middle lines. For
            // example, big x 0 takes -0.42, -0.14, 0.14 and 0.42, while big x -0.84 takes -0.98,
            // -0.70 and -0.42.
            for (int j = 0; j < m_Middle_Pos_List[0].Count; ++j)
            {
                if (m_Middle_Pos_List[0][j].x > m_Big_Pos_List[_Position].x - 0.56f)
                {
                    if (m_Middle_Pos_List[0][j].x < m_Big_Pos_List[_Position].x + 0.56f)
                    {
                        if (_Remove_Ordinal_Middle_1 < 0)
                        {
                            _Remove_Ordinal_Middle_1 = j;
                        }
                        _Remove_Count_2++;
                    }
                }
            }

            m_Middle_Pos_List[0].RemoveRange(_Remove_Ordinal_Middle_1, _Remove_Count_2);
            m_Middle_Pos_List[1].RemoveRange(_Remove_Ordinal_Middle_1, _Remove_Count_2);

            int _Remove_Ordinal_Big = -1;
            int _Remove_Count_3 = 0;

            // Drops the chosen big slot and up to two neighbours on each side, clipped to the
            // list. From the full line, slot 3 removes indices 1-5 and leaves x -0.84 and 0.84, so
            // a second big block lands at least 0.84 from the first.
            for(int j = _Position - 2; j <= _Position + 2; ++j)
            {
                if(j >= 0 && j < m_Big_Pos_List.Count)
                {
                    if (_Remove_Ordinal_Big < 0)
                    {
                        _Remove_Ordinal_Big = j;
                    }
                    _Remove_Count_3++;
                }
            }

            m_Big_Pos_List.RemoveRange(_Remove_Ordinal_Big, _Remove_Count_3);

            // Counts the remaining big slots in groups more than 0.6 apart. Any non-empty list
            // counts at least its first entry, so the loop only breaks once no big slot is left.
            int _stack_1 = 0;
            float _pos_1 = 0.0f;
            for(int j = 0; j < m_Big_Pos_List.Count; ++j)
            {
                if (j == 0)
                {
                    _stack_1++;
                    _pos_1 = m_Big_Pos_List[j].x;
                }
                else
                {
                    if (_pos_1 + 0.6f < m_Big_Pos_List[j].x)
                    {
                        _stack_1++;
                        _pos_1 = m_Big_Pos_List[j].x;
                    }
                }
            }

            if (_stack_1 <= 0)
            {
                break;
            }
        }

        // Sets the number of middle blocks by greedily counting free middle x values more than 0.5
        // past the last counted one, capped at 3. A full line counts -0.98, -0.42, 0.14 and 0.70,
        // giving 4, capped to 3. After a big block at x 0 the line -0.98, -0.70, 0.70, 0.98 counts
        // -0.98 and 0.70, giving 2.
        int _stack = 0;
        float _pos = 0.0f;
        for(int i = 0; i < m_Middle_Pos_List[0].Count; ++i)
        {
            if(i == 0)
            {
                _stack++;
                _pos = m_Middle_Pos_List[0][i].x;
            }
            else
            {
                if(_pos + 0.5f < m_Middle_Pos_List[0][i].x)
                {
                    _stack++;
                    _pos = m_Middle_Pos_List[0][i].x;
                }
            }
        }
        
        if(_stack > 3)
        {
            _stack = 3;
        }

        for (int i = 0; i < _stack; ++i)
        {
            Random.InitState((int)System.DateTime.Now.Ticks ^ Random.Range(int.MinValue, int.MaxValue));

            int _Position = Random.Range(0, m_Middle_Pos_List[0].Count);

            int _PosLine = Random.Range(0, 2);
            int _SpecialBlock = Random.Range(0, 1000);

            COMMON.eBlockDetailType _BlockDetailType = COMMON.eBlockDetailType.eBlock_Normal;

            // Bomb chance is 20 plus 5 per bomb upgrade level per mille; otherwise the same level
            // tiers as for big blocks apply.
            if(_SpecialBlock < (20 + (5 * m_UpGrade_BombBlock_Appear)))
            {
                _BlockDetailType = COMMON.eBlockDetailType.eBlock_Bomb;
            }
            else
            {
                if (_level <= 5)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1);
                }
                else if (_level <= 10)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 5);
                }
                else if (_level <= 15)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 10);
                }
                else if (_level <= 20)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 15);
                }
                else if(_level <= 25)
                {
                    _BlockDetailType = (COMMON.eBlockDetailType)(_level - 1 + 20);
                }
                else
                {
                    _BlockDetailType = COMMON.eBlockDetailType.eBlock_Jewel_5;
                }

                // After the tier come a 2% silver box roll and then a chain of level-gated rolls.
                // Each roll is independent and overwrites the previous result, so the last success
                // in this order decides: speed up, block up 3, power ball, block life 1, speed
                // down, screen dust (levels 6-10 only), direction reverse, black hole, block life
                // 9.
                int _isBox = Random.Range(0, 1000);

                if(_isBox < 20)
                {
                    _BlockDetailType = COMMON.eBlockDetailType.eBlock_SilverBox;
                }

                if (_level >= 1)
                {
                    int _isBallSpeedUp = Random.Range(0, 1000);

                    if(_isBallSpeedUp < 20)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_BallSpeedUp;
                    }
                }
                if (_level >= 2)
                {
                    int _isBlockUp = Random.Range(0, 1000);

                    if(_isBlockUp < 30)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_BlockUp_3;
                    }
                }
                if (_level >= 4)
                {
                    int _isPowerBall = Random.Range(0, 1000);

                    if(_isPowerBall < 15)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_PowerBall;
                    }
                }
                if (_level >= 6)
                {
                    int _isBlockLife_1 = Random.Range(0, 1000);

                    if(_isBlockLife_1 < 30)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_BlockLife_1;
                    }
                }
                if (_level >= 8)
                {
                    int _isBallSpeedDown = Random.Range(0, 1000);
                    
                    if(_isBallSpeedDown < 20)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_BallSpeedDown;
                    }
                }
                if(_level >= 6 && _level <= 10)
                {
                    int _isDustScreen = Random.Range(0, 1000);
                    if(_isDustScreen < 20)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_ScreenDust;
                    }
                }
                if(_level >= 15)
                {
                    int _isDirectionRevers = Random.Range(0, 1000);
                    if(_isDirectionRevers < 50)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_DirectionRevers;
                    }
                }
                if (_level >= 16)
                {
                    int _isBlackHoleActive = Random.Range(0, 1000);
                    if(_isBlackHoleActive < 50)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_BlackHole;
                    }
                }
                if(_level >= 20)
                {
                    int _isBlockLife_9 = Random.Range(0, 1000);

                    if(_isBlockLife_9 < 30)
                    {
                        _BlockDetailType = COMMON.eBlockDetailType.eBlock_Object_BlockLife_9;
                    }
                }

                // These final rolls override everything above. A roll below 20 plus 3 per pig
                // upgrade level gives the type loaded from Select_Bomb. Failing that, a roll below
                // 10 plus 1.5 per banana upgrade level gives the Select_Banana type; for example,
                // banana level 3 sets a limit of 14.5, so rolls 0-14 pass.
                int _isPig = Random.Range(0, 1000);
                if(_isPig < 20 + (3*m_UpGrade_Pig_Appear))
                {
                    _BlockDetailType = m_Bomb_BlockDetailType;
                }
                else
                {
                    int _isBanana = Random.Range(0, 1000);
                    if(_isBanana < 10.0f + (1.5f * m_UpGrade_Banana_Appear))
                    {
                        _BlockDetailType = m_Banana_BlockDetailType;
                    }
                }
            }
            
            m_Block_Middle_List[i].Set_Block(COMMON.eBlockType.eBlock_Normal_Middle, new Vector3(m_Middle_Pos_List[_PosLine][_Position].x, m_Middle_Pos_List[_PosLine][_Position].y, m_BlockList_Controller.m_Block_Line_Y - (0.001f) * (_PosLine + 1)), _BlockDetailType);

            int[] _Remove_Ordinal = { -1, -1, -1 };
            int[] _Remove_Count_1 = new int[3];

            // Searches each small line separately because their index lists may already differ.
            // Small x values within 0.28 of the middle x are the two columns it straddles; for
            // example, middle -0.98 takes small -1.12 and -0.84.
            for (int k = 0; k < 3; ++k)
            {
                for (int j = 0; j < m_Block_Pos_List[k].Count; ++j)
                {
                    if (m_Block_Pos_List[k][j].x >= m_Middle_Pos_List[_PosLine][_Position].x - 0.28f)
                    {
                        if (m_Block_Pos_List[k][j].x <= m_Middle_Pos_List[_PosLine][_Position].x + 0.28f)
                        {
                            if (_Remove_Ordinal[k] < 0)
                            {
                                _Remove_Ordinal[k] = j;
                            }
                            _Remove_Count_1[k]++;
                        }
                    }
                }
            }
            if (_PosLine == 0)
            {
                m_Block_Pos_List[0].RemoveRange(_Remove_Ordinal[0], _Remove_Count_1[0]);
                m_Block_Pos_List[1].RemoveRange(_Remove_Ordinal[1], _Remove_Count_1[1]);
            }
            else
            {
                m_Block_Pos_List[1].RemoveRange(_Remove_Ordinal[1], _Remove_Count_1[1]);
                m_Block_Pos_List[2].RemoveRange(_Remove_Ordinal[2], _Remove_Count_1[2]);
            }

            int _Remove_Ordinal_Middle = -1;
            int _Remove_Count_2 = 0;

            for (int j = 0; j < m_Middle_Pos_List[0].Count; ++j)
            {
                if (m_Middle_Pos_List[0][j].x > m_Middle_Pos_List[0][_Position].x - 0.3f)
                {
                    if (m_Middle_Pos_List[0][j].x < m_Middle_Pos_List[0][_Position].x + 0.3f)
                    {
                        if (_Remove_Ordinal_Middle < 0)
                        {
                            _Remove_Ordinal_Middle = j;
                        }
                        _Remove_Count_2++;
                    }
                }
            }

            m_Middle_Pos_List[0].RemoveRange(_Remove_Ordinal_Middle, _Remove_Count_2);
            m_Middle_Pos_List[1].RemoveRange(_Remove_Ordinal_Middle, _Remove_Count_2);

            int _stack_1 = 0;
            float _pos_1 = 0.0f;
            for (int j = 0; j < m_Middle_Pos_List[0].Count; ++j)
            {
                if (j == 0)
                {
                    _stack_1++;
                    _pos_1 = m_Middle_Pos_List[0][j].x;
                }
                else
                {
                    if (_pos + 0.5f < m_Middle_Pos_List[0][j].x)
                    {
                        _stack_1++;
                        _pos_1 = m_Middle_Pos_List[0][j].x;
                    }
                }
            }

            // Ends early once no middle slot is left, since the next pass would otherwise draw
            // index 0 from an empty list.
            if (_stack_1 <= 0)
            {
                break;
            }
        }
        int _Stack_Count = 0;
        // The number of small blocks is random, from 70% of the free small slots (truncated) up to
        // one less than their total. For example, 27 free slots give 18.9, truncated to 18, so 18
        // to 26 blocks are placed. Slots fill line by line from the left, so the unfilled ones end
        // up at the end of the last lines.
        int _Enabled_Count = (int)((m_Block_Pos_List[0].Count + m_Block_Pos_List[1].Count + m_Block_Pos_List[2].Count) * 0.7f);
        int _Enabled_Random = Random.Range(_Enabled_Count, m_Block_Pos_List[0].Count + m_Block_Pos_List[1].Count + m_Block_Pos_List[2].Count);

        GameObject _Object_1 = null;
        bool _exitCheck = false;
        for (int i = 0; i < 3; ++i)
        {
            for(int j = 0; j < m_Block_Pos_List[i].Count; ++j)
            {
                Random.InitState((int)System.DateTime.Now.Ticks ^ Random.Range(int.MinValue, int.MaxValue));

                // Shape roll out of 100: 0-9 gives left L (10%), 10-20 gives right L (11%), and
                // 21-99 gives plain (79%).
                int _LRBlockChance = Random.Range(0, 100);

                COMMON.eBlockType _Temp_Block_Type = COMMON.eBlockType.eBlock_Normal;

                if(_LRBlockChance < 10)
                {
                    _Temp_Block_Type = COMMON.eBlockType.eBlock_Left_L;
                }
                else if(_LRBlockChance >= 10 && _LRBlockChance <= 20)
                {
                    _Temp_Block_Type = COMMON.eBlockType.eBlock_Right_L;
                }

                COMMON.eBlockDetailType _Temp_Block_DetailType = COMMON.eBlockDetailType.eBlock_Normal;
                if(_level <= 5)
                {
                    _Temp_Block_DetailType = (COMMON.eBlockDetailType)(_level - 1);
                }
                else if(_level <= 10)
                {
                    _Temp_Block_DetailType = (COMMON.eBlockDetailType)(_level - 1 + 5);
                }
                else if(_level <= 15)
                {
                    _Temp_Block_DetailType = (COMMON.eBlockDetailType)(_level - 1 + 10);
                }
                else if(_level <= 20)
                {
                    _Temp_Block_DetailType = (COMMON.eBlockDetailType)(_level - 1 + 15);
                }
                else if(_level <= 25)
                {
                    _Temp_Block_DetailType = (COMMON.eBlockDetailType)(_level - 1 + 20);
                }
                else
                {
                    _Temp_Block_DetailType = COMMON.eBlockDetailType.eBlock_Jewel_5;
                }

                // From level 4, plain-shaped small blocks get a 1% block-up-1 roll.
                if(_Temp_Block_Type == COMMON.eBlockType.eBlock_Normal)
                {
                    if(_level >= 4)
                    {
                        int _isBlockUp = Random.Range(0, 1000);

                        if(_isBlockUp < 10)
                        {
                            _Temp_Block_DetailType = COMMON.eBlockDetailType.eBlock_Object_BlockUp_1;
                        }
                    }
                }

                // On levels 11-15 the first and the last placed small blocks are forced to plain
                // lightning blocks, overriding their shape and type.
                if (_level >= 11 && _level <= 15)
                {
                    if (m_Block_Pos_List.Count > 2)
                    {
                        if (_Stack_Count == 0)
                        {
                            _Temp_Block_Type = COMMON.eBlockType.eBlock_Normal;
                            _Temp_Block_DetailType = COMMON.eBlockDetailType.eBlock_Object_Lightning;
                        }
                        else if (_Stack_Count == _Enabled_Random - 1)
                        {
                            _Temp_Block_Type = COMMON.eBlockType.eBlock_Normal;
                            _Temp_Block_DetailType = COMMON.eBlockDetailType.eBlock_Object_Lightning;
                        }
                    }
                }

                m_Block_List[_Stack_Count].Set_Block(_Temp_Block_Type, new Vector3(m_Block_Pos_List[i][j].x, m_Block_Pos_List[i][j].y, m_BlockList_Controller.m_Block_Line_Y - ( 0.001f) * (i + 1)), _Temp_Block_DetailType);
            
                if(_Temp_Block_Type == COMMON.eBlockType.eBlock_Normal)
                {
                    if (_level >= 11 && _level <= 15)
                    {
                        if (_Temp_Block_DetailType == COMMON.eBlockDetailType.eBlock_Object_Lightning)
                        {
                            if (m_Block_Pos_List.Count > 2)
                            {
                                // The first block creates the effect from entry 4 of
                                // m_Item_BlackHole_Object_List, parents it to itself and sets its
                                // own position as host. The last block sets the same object's
                                // target to its own position and is linked to it too. _Object_1 is
                                // local, so a pair never spans two rows. When only one block is
                                // placed, index 0 is also the last, and the first branch wins, so
                                // no target is set.
                                if (_Stack_Count == 0)
                                {
                                    _Object_1 = Instantiate(m_BlockList_Controller.m_Item_BlackHole_Object_List[4]) as GameObject;
                                    _Object_1.GetComponent<LightningEffect>().Set_Host(m_Block_List[_Stack_Count].transform.position);
                                    _Object_1.transform.SetParent(m_Block_List[_Stack_Count].transform);

                                    m_Block_List[_Stack_Count].Set_LightningEffect(_Object_1);
                                }
                                else if (_Stack_Count == _Enabled_Random - 1)
                                {
                                    if(_Object_1 != null)
                                    {
                                        _Object_1.GetComponent<LightningEffect>().Set_Target(m_Block_List[_Stack_Count].transform.position);

                                        m_Block_List[_Stack_Count].Set_LightningEffect(_Object_1);
                                    }
                                }
                            }
                        }
                    }
                }
                _Stack_Count++;
                // The count is checked after placing, so a row with free small slots gets at least
                // one block even when _Enabled_Random is 0.
                if (_Stack_Count >= _Enabled_Random)
                {
                    _exitCheck = true;
                    break;
                }
            }

            if (_exitCheck == true)
                break;
        }
        // Lowers the shared depth base so the next filled row gets its own z band; Start's four
        // fills take it from -3.0 to -3.012.
        m_BlockList_Controller.m_Block_Line_Y -= 0.003f;
    }
}
