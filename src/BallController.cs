/*
 * Manages the player's pool of marbles and item balls. Start clones thirty copies of the marble
 * saved under "Select_Marble", and Set_Ready_Ball shows one waiting ball. Shoot_Ball fires the
 * first ready visible ball, and item balls from Set_CreateItem are put at the front of the pool. A
 * coroutine checks once a second whether the game has ended and needs two positive checks in a
 * row. GameOver then runs in two stages: a timer warning, then the end effect and, after four
 * seconds, the mini-game or game-over screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

#pragma warning disable 0618

public class BallController : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other scripts' Start methods can reach it through Shared, and cleared again
    /// in OnDestroy.
    /// </summary>
    private static BallController m_Instance = null;

    public GameObject m_PowerBallLine;
    public GameObject m_GameOver_Time;
    public GameObject m_EffectGameOver;

    /// <summary>
    /// Marble prefabs, indexed by the saved selection number, so it must hold at least that many
    /// plus one entries.
    /// </summary>
    public List<GameObject> m_BallObjectList = new List<GameObject>();
    /// <summary>
    /// Live balls. Destroyed entries compare equal to null in Unity and are pruned by
    /// Set_GameOverCheck before the game-over test.
    /// </summary>
    public List<Player_Ball> m_Player_BallList = new List<Player_Ball>();

    public List<Sprite> m_NumList = new List<Sprite>();

    /// <summary>
    /// Indexed by the offset of an item type from eBlock_Item_Banana, so the first type in that
    /// range maps to index 0.
    /// </summary>
    public List<GameObject> m_BananaList = new List<GameObject>();
    /// <summary>
    /// Indexed by the offset of an item type from eBlock_Item_Bomb, in the same way as the banana
    /// list.
    /// </summary>
    public List<GameObject> m_BombList = new List<GameObject>();

    /// <summary>
    /// Pool index of the waiting ball, which Set_CreateItem hides when an item ball takes its
    /// place.
    /// </summary>
    int m_CurBallIndex;
    
    /// <summary>
    /// Chooses the GameOver stage: false shows the timer warning, and true plays the final ending.
    /// </summary>
    bool m_isGameOverTime;

    InGame_ItemFrame m_InGame_ItemFrame;
    InGame_Gage m_InGame_Gage;
    InGame_Manager m_InGame_Manager;
    BlockList_Controller m_BlockList_Controller;
    /// <summary>
    /// Points back to this same component through Shared.
    /// </summary>
    BallController m_BallController;

    public static BallController Shared {
        get {
            return m_Instance;
        }
    }

    /// <summary>
    /// Cancelling the pending Invoke here keeps Show_GameOver from running after the fields below
    /// are nulled.
    /// </summary>
    void OnDestroy() {
        StopAllCoroutines();
        CancelInvoke();

        m_BallObjectList.Clear();
        m_BallObjectList = null;
        m_Player_BallList.Clear();
        m_Player_BallList = null;
        m_NumList.Clear();
        m_NumList = null;
        m_BananaList.Clear();
        m_BananaList = null;
        m_BombList.Clear();
        m_BombList = null;

        m_PowerBallLine = null;
        m_GameOver_Time = null;
        m_EffectGameOver = null;

        m_InGame_ItemFrame = null;
        m_InGame_Gage = null;
        m_InGame_Manager = null;
        m_BlockList_Controller = null;
        m_BallController = null;

        m_Instance = null;
    }

    void Awake() {
        m_Instance = this;
    }

    void Start() {
        m_InGame_ItemFrame = InGame_ItemFrame.Shared;
        m_InGame_Gage = InGame_Gage.Shared;
        m_InGame_Manager = InGame_Manager.Shared;
        m_BlockList_Controller = BlockList_Controller.Shared;
        m_BallController = BallController.Shared;

        int selectnum = 0;
        // With no saved value, marble 0 is used. int.Parse throws if the stored text is not a
        // whole number.
        string selectdata = DataManager.Shard.Load_Data("Select_Marble");
        if (selectdata != null) {
            selectnum = int.Parse(selectdata);
        }

        // A fixed pool of thirty balls, all parented to this object at its local origin.
        for (int i=0; i<30; ++i) {
            GameObject ballObj = (GameObject)Instantiate(m_BallObjectList[selectnum]);
            ballObj.transform.SetParent(this.transform);
            ballObj.transform.localPosition = Vector3.zero;

            m_Player_BallList.Add(ballObj.GetComponent<Player_Ball>());
        }

        Set_Ready_Ball();

        // Started by name, because StopCoroutine with a string only stops coroutines that were
        // started with that string.
        StartCoroutine("GameOverCheck");
    }

    /// <summary>
    /// If a ready ball is already visible, only the item-use flag is cleared. Otherwise the first
    /// ready hidden ball is shown and its index recorded. If no ball is ready, nothing changes, not
    /// even the flag.
    /// </summary>
    public void Set_Ready_Ball() {
        if (m_InGame_ItemFrame == null) {
            m_InGame_ItemFrame = InGame_ItemFrame.Shared;
        }

        bool readyBall = false;
        for (int i=0; i<m_Player_BallList.Count; ++i) {
            if (m_Player_BallList[i].Get_isReady() && m_Player_BallList[i].gameObject.activeSelf) {
                readyBall = true;
                break;
            }
        }

        if (!readyBall) {
            for (int i=0; i<m_Player_BallList.Count; ++i) {
                if (m_Player_BallList[i].Get_isReady() && !m_Player_BallList[i].gameObject.activeSelf) {
                    m_CurBallIndex = i;

                    m_InGame_ItemFrame.m_isItemUse = false;
                    m_Player_BallList[i].gameObject.SetActive(true);
                    break;
                }
            }
        }
        else {
            m_InGame_ItemFrame.m_isItemUse = false;
        }
    }

    public void Shoot_Ball(Vector2 _power) {
        if (m_InGame_Gage == null) {
            m_InGame_Gage = InGame_Gage.Shared;
        }

        // Nothing fires while the gage reports zero balls. Only the first ready visible ball is
        // shot, and the counter and gage update once per shot.
        if (m_InGame_Gage.Get_BallCount() > 0) {
            for (int i=0; i<m_Player_BallList.Count; ++i) {
                if (m_Player_BallList[i].Get_isReady() && m_Player_BallList[i].gameObject.activeSelf) {
                    m_Player_BallList[i].ShootBall(_power, false);

                    ++m_InGame_Manager.m_UseBallCount;

                    m_InGame_Gage.Set_Ready();

                    break;
                }
            }
        }
    }

    public void Set_CreateItem(eBlockDetailType _blockDetailType) {
        // Hides the regular waiting ball so the item ball takes its place at the launch point.
        if (m_Player_BallList[m_CurBallIndex] != null && m_Player_BallList[m_CurBallIndex].Get_isReady()) {
            m_Player_BallList[m_CurBallIndex].gameObject.SetActive(false);
        }

        GameObject itemObj = null;

        if (_blockDetailType >= eBlockDetailType.eBlock_Item_Banana && _blockDetailType <= eBlockDetailType.eBlock_Item_Note) {
            itemObj = (GameObject)Instantiate(m_BananaList[_blockDetailType - eBlockDetailType.eBlock_Item_Banana]);
        }
        else if (_blockDetailType >= eBlockDetailType.eBlock_Item_Bomb && _blockDetailType <= eBlockDetailType.eBlock_Item_FootBall) {
            itemObj = (GameObject)Instantiate(m_BombList[_blockDetailType - eBlockDetailType.eBlock_Item_Bomb]);
        }

        SoundManager.GetInstance().Play_SE(eSE.eSE_UseBallItem);

        Player_Ball itemBall = itemObj.GetComponent<Player_Ball>();
        itemBall.Set_ItemCreate_Ready();

        itemObj.SetActive(true);
        itemObj.transform.SetParent(this.transform);
        itemObj.transform.localPosition = Vector3.zero;
        
        // Inserted at the front so the shoot and ready scans, which take the first match, pick the
        // item ball before the regular marbles; it is now the waiting ball that a later item hides.
        m_Player_BallList.Insert(0, itemBall);
        m_CurBallIndex = 0;
    }

    /// <summary>
    /// Returns eBall_Non when the gage is empty or no ready visible ball is a plain marble type.
    /// </summary>
    public eBallType Get_Current_Ready_Ball() {
        if (m_InGame_Gage == null) {
            m_InGame_Gage = InGame_Gage.Shared;
        }

        eBallType ballType = eBallType.eBall_Non;

        if (m_InGame_Gage.Get_BallCount() > 0) {
            for (int i=0; i<m_Player_BallList.Count; ++i) {
                // Only the plain marble types eBall_Normal to eBall_GoldCoin count, so a ready item
                // ball yields eBall_Non.
                if (m_Player_BallList[i].Get_isReady() && m_Player_BallList[i].gameObject.activeSelf && m_Player_BallList[i].m_BallType >= eBallType.eBall_Normal && m_Player_BallList[i].m_BallType <= eBallType.eBall_GoldCoin) {
                    ballType = m_Player_BallList[i].m_BallType;
                    break;
                }
            }
        }

        return ballType;
    }

    /// <summary>
    /// The second check one second later keeps a passing moment of "no balls" from ending the game.
    /// Once it ends, the loop stays stopped until Set_GameOverCheck_Coroutine starts it again.
    /// </summary>
    IEnumerator GameOverCheck() {
        while (true) {
            yield return new WaitForSeconds(1f);
            if (Set_GameOverCheck()) {
                yield return new WaitForSeconds(1f);
                if (Set_GameOverCheck()) {
                    StopCoroutine("GameOverCheck");

                    if (m_InGame_Manager == null) {
                        m_InGame_Manager = InGame_Manager.Shared;
                    }

                    // In a mini-game the game-over screen is shown at once, without the two-stage
                    // GameOver sequence.
                    if (!m_InGame_Manager.m_isMiniGame) {
                        GameOver();
                    }
                    else {
                        m_InGame_Manager.Show_GameOver();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the gage holds no balls, fever mode is off, the item frame's check
    /// passes and no pooled ball is active.
    /// </summary>
    public bool Set_GameOverCheck() {
        if (m_InGame_ItemFrame == null) {
            m_InGame_ItemFrame = InGame_ItemFrame.Shared;
        }

        if (m_InGame_Manager == null) {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        // Walks backwards so RemoveAt does not shift entries that have not been visited yet.
        for (int i=m_Player_BallList.Count-1; i>=0; --i) {
            if (m_Player_BallList[i] == null) {
                m_Player_BallList.RemoveAt(i);
            }
        }

        if (m_InGame_Gage.Get_BallCount() > 0) {
            return false;
        }

        if (!m_InGame_Manager.Get_FeverMode() && m_InGame_ItemFrame.Get_GameOverCheck()) {
            // Set to true when some ball is still active, which makes the method return false.
            bool gameOver = false;
            for (int i=0; i<m_Player_BallList.Count; ++i) {
                if (i < m_Player_BallList.Count && m_Player_BallList[i] != null && m_Player_BallList[i].gameObject.activeSelf) {
                    gameOver = true;
                    break;
                }
            }

            if (!gameOver) {
                return true;
            }
            else {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// A first call freezes the block rise and shows the timer object. A later call, when
    /// m_isGameOverTime is already true, plays the ending and schedules Show_GameOver.
    /// </summary>
    void GameOver() {
        if (m_InGame_Manager == null) {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        if (m_BlockList_Controller == null) {
            m_BlockList_Controller = BlockList_Controller.Shared;
        }

        // Stops the ending from playing twice once the manager has been marked as over.
        if (m_InGame_Manager.m_isGameOver) {
            return;
        }

        if (!m_isGameOverTime) {
            m_BlockList_Controller.Stop_Up_Loop();

            m_GameOver_Time.SetActive(true);

            m_isGameOverTime = true;
        }
        else {
            SoundManager.GetInstance().Play_InGame_BGM();

            m_BlockList_Controller.Stop_Up_Loop();

            m_EffectGameOver.SetActive(true);            
            SoundManager.GetInstance().Play_SE(eSE.eSE_GameEndEffect);

            m_InGame_Manager.m_isGameOver = true;
            m_InGame_Manager.Hide_TopMenu();

            // The four-second delay lets the end effect play before the next screen appears.
            Invoke("Show_GameOver", 4f);
        }
    }

    void Show_GameOver() {
        if (m_InGame_Manager == null) {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        // Any lucky coins left lead to the mini-game instead of the game-over screen.
        if (m_InGame_Manager.m_CurLuckyCoin > 0) {
            m_InGame_Manager.Show_MiniGame();
        }
        else {
            m_InGame_Manager.Show_GameOver();
        }
    }

    /// <summary>
    /// Stops and restarts the polling loop, so the two-check sequence begins again from the first
    /// one-second wait.
    /// </summary>
    public void Set_GameOverCheck_Coroutine() {
        StopCoroutine("GameOverCheck");
        StartCoroutine("GameOverCheck");
    }

    /// <summary>
    /// Used when the block line reaches the end. Each ball is told of this, polling stops, the
    /// timer is hidden and this object is deactivated. Setting m_isGameOverTime first sends
    /// GameOver straight to its final stage.
    /// </summary>
    public void Set_BlockDie_GameOver() {
        if (m_BallController == null) {
            m_BallController = BallController.Shared;
        }

        for (int i=0; i<m_Player_BallList.Count; ++i) {
            m_Player_BallList[i].Set_BlockLine_Die();
        }

        StopCoroutine("GameOverCheck");

        m_GameOver_Time.SetActive(false);

        m_BallController.gameObject.SetActive(false);

        m_isGameOverTime = true;

        GameOver();
    }
}
