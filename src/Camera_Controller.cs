/*
 * Shakes the camera, and moves the UI bottom transform the opposite way, after a hit.
 * SetDamageShake sets the strength and restarts the shake at full power. ShakeLoop calls
 * DamageShakeLoop every 0.01 s, and each call lowers the power and applies a new random offset.
 * When the power runs out, both transforms return to their start positions and the coroutine stops
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Camera_Controller : MonoBehaviour
{
    Transform m_Transform;

    float m_ShakePower = 1f;
    float m_ShakePowerAdd = 0.03f;
    bool m_isDamageShake = false;
    Vector3 m_DamageStartPos;

    public Transform m_UIBottom;
    Vector3 m_UIBottomStartPos;

    private static Camera_Controller m_Instance = null;
    // 컨트롤러 인스턴스를 반환한다
    public static Camera_Controller Shared { get { return m_Instance; } }

    void OnDestroy()
    {
        StopAllCoroutines();
        m_Transform = null;
        m_UIBottom = null;

        m_Instance = null;

        // NOTE : 이 오브젝트의 스크립트 멤버 중 레퍼런스 타입의 변수가 있다면
        // 이곳에 null 처리해주세요.
    }

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;

        m_Transform = transform;
        m_DamageStartPos = m_Transform.localPosition;

        m_UIBottomStartPos = m_UIBottom.localPosition;
    }

    // NOTE : 외부에서 호출
    public void SetDamageShake(bool _isBig)
    {
        if (_isBig == false)
        {
            m_ShakePowerAdd = 0.04f;
        }
        else
        {
            m_ShakePowerAdd = 0.06f;
        }

        // A call during a running shake only resets power and strength, so a single ShakeLoop
        // keeps running.
        if (m_isDamageShake == false)
        {
            m_isDamageShake = true;
            m_ShakePower = 1f;
            m_Transform.position = m_DamageStartPos;
            StartCoroutine("ShakeLoop");          
        }
        else
        {
            m_ShakePower = 1f;
            m_Transform.position = m_DamageStartPos;
        }
    }

    IEnumerator ShakeLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            DamageShakeLoop();
        }
    }
    
    public void DamageShakeLoop()
    {
        if (m_isDamageShake == true)
        {
            if (m_ShakePower > 0)
            {
                // WaitForSeconds(0.01f) resumes at most once per frame, so power 1 falls by one
                // frame's deltaTime per call and reaches 0 after about a second.
                m_ShakePower -= 1f * Time.deltaTime;
            }
            else
            {
                m_isDamageShake = false;
                m_ShakePower = 0;
                m_Transform.position = m_DamageStartPos;
                m_UIBottom.localPosition = m_UIBottomStartPos;
                StopCoroutine("ShakeLoop");
                return;
            }

            // Example: strength 0.06 at power 0.5 gives an offset of at most 0.03 units for the
            // camera and 24 for the UI bottom.
            Vector2 l_ShakeVevtor = Random.insideUnitCircle * m_ShakePower * m_ShakePowerAdd;
            m_Transform.localPosition = new Vector3(m_DamageStartPos.x + l_ShakeVevtor.x, m_DamageStartPos.y + l_ShakeVevtor.y, m_DamageStartPos.z);
            m_UIBottom.localPosition = new Vector3(m_UIBottomStartPos.x - l_ShakeVevtor.x * 800, m_UIBottomStartPos.y - l_ShakeVevtor.y * 800, m_UIBottomStartPos.z);
        }
    }
}
