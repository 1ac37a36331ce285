/*
 * Serves as the probe that Block_Check_Contoller sweeps leftward. Any 2D collision marks it as
 * having hit something, puts it back at its start position and hides it. If a sweep ends with no
 * hit, MoveEnd shows the clear object, sets m_IsAllBlockClear on BlockList_Controller and plays
 * the clear sound.
 */
using UnityEngine;

public class Block_CheckCollider : MonoBehaviour
{
    public BoxCollider2D m_BoxCollider2D;
    public bool m_isCheck;

    public GameObject m_Clear;
    BlockList_Controller m_BlockList_Controller;

    void OnDestroy()
    {
        m_BoxCollider2D = null;
        m_Clear = null;
        m_BlockList_Controller = null;

        // NOTE : 이 오브젝트의 스크립트 멤버 중 레퍼런스 타입의 변수가 있다면
        // 이곳에 null 처리해주세요.
    }

    void OnEnable()
    {
        // Each activation starts a new sweep, so this flag must read false until a collision in
        // this sweep sets it.
        m_isCheck = false;
    }

    void Awake()
    {
        this.transform.localPosition = new Vector3(4.47f, -0.63f, 0f);
        m_BlockList_Controller = BlockList_Controller.Shared;
    }

    void OnCollisionEnter2D(Collision2D _target)
    {
        m_isCheck = true;
        this.transform.localPosition = new Vector3(4.47f, -0.63f, 0f);
        gameObject.SetActive(false);
    }

    public void MoveEnd()
    {
        if (m_BlockList_Controller == null)
        {
            m_BlockList_Controller = BlockList_Controller.Shared;
        }

        if (m_isCheck == false)
        {
            // Turning it off before on restarts it even when it is already active, so its
            // enable-time behaviour runs again.
            m_Clear.SetActive(false);
            m_Clear.SetActive(true);
            m_BlockList_Controller.m_IsAllBlockClear = true;
            this.transform.localPosition = new Vector3(4.47f, -0.63f, 0f);

            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Clear);
        }
    }
}
