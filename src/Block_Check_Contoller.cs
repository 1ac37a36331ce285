/*
 * Polls every 0.5 s until m_isGameOver is set. When no sweep or cooldown is running, it activates
 * the probe and starts CheckLoop, which moves the probe 1 unit left every 0.01 s. A sweep ends
 * when the probe reports a collision, or when its x passes -4.47. In that second case a 3 s
 * cooldown begins and the probe is sent MoveEnd after 0.1 s. Both coroutines are started by name,
 * so Check_Stop can stop the outer loop by name.
 */
using UnityEngine;
using System.Collections;

public class Block_Check_Contoller : MonoBehaviour
{
    public GameObject m_BlockCheckCollider;

    Transform m_CheckColliderTF;
    Block_CheckCollider m_Block_CheckCollider;

    bool m_isCoroutine;
    bool m_isDelay;

    private static Block_Check_Contoller m_Instance = null;
    public static Block_Check_Contoller Shared { get { return m_Instance; } }

    void OnDestroy()
    {
        StopAllCoroutines();
        CancelInvoke();

        m_BlockCheckCollider = null;
        m_CheckColliderTF = null;
        m_Block_CheckCollider = null;

        m_Instance = null;
    }

    void Awake()
    {
        m_Instance = this;

        m_CheckColliderTF = m_BlockCheckCollider.transform;
        m_Block_CheckCollider = m_BlockCheckCollider.GetComponent<Block_CheckCollider>();
        // Started by string name so that StopCoroutine("Set_BlockCheck") in Check_Stop can find
        // it.
        StartCoroutine("Set_BlockCheck");
    }

    public void Check_Stop()
    {
        StopCoroutine("Set_BlockCheck");
    }
    public void Check_Start()
    {
        StartCoroutine("Set_BlockCheck");
    }

    IEnumerator Set_BlockCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);

            if (InGame_Manager.Shared.m_isGameOver == true)
            {
                // This ends the polling loop for good; only Check_Start starts it again.
                break;
            }

            if (m_isDelay == false &&
                m_isCoroutine == false)
            {
                // Activating the probe runs its OnEnable, which clears m_isCheck before CheckLoop
                // first reads it.
                m_BlockCheckCollider.SetActive(true);
                StartCoroutine("CheckLoop");
            }
        }
    }

    IEnumerator CheckLoop()
    {
        m_isCoroutine = true;
        while (true)
        {
            yield return new WaitForSeconds(0.01f);

            m_CheckColliderTF.localPosition += Vector3.left * 1f;

            // Set by the probe's own collision handler, which has already reset and hidden it.
            if (m_Block_CheckCollider.m_isCheck == true)
            {
                m_isCoroutine = false;
                break;
            }

            // The limit is the negative of the probe's start x of 4.47, so a sweep takes about 9
            // steps.
            if (m_CheckColliderTF.localPosition.x < -4.47)
            {
                m_isDelay = true;
                // m_isDelay stays true until Set_EndDelay runs 3 s later, so no new sweep starts
                // even though m_isCoroutine is cleared next.
                Invoke("Set_EndDelay", 3f);
                m_isCoroutine = false;

                yield return new WaitForSeconds(0.1f);
                m_BlockCheckCollider.SendMessage("MoveEnd");
                break;
            }
        }
    }

    void Set_EndDelay()
    {
        m_isDelay = false;
    }

    public void CheckEnd()
    {
        m_BlockCheckCollider.SetActive(false);
    }
}
