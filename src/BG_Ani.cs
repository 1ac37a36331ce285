/*
 * Cycles the SpriteRenderer's colour endlessly through four RGB colours, blending from colour
 * m_Index to colour m_curIndex. It adds 0.0001 per step with at least 0.01 s between steps, so
 * each transition takes 10000 steps and wraps from the last colour back to the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BG_Ani : MonoBehaviour {

    public SpriteRenderer m_BG;
    List<Vector3> m_ColorList = new List<Vector3>();
    int m_Index;
    int m_curIndex = 1;
    float m_Distance;
    bool m_isDisable = false;

    void OnDestroy()
    {
        StopAllCoroutines();
        m_BG = null;
        m_ColorList.Clear();
        m_ColorList = null;
    }

	// Use this for initialization
	void Start () 
    {      
        m_ColorList.Add(new Vector3(0, 212, 255));
        m_ColorList.Add(new Vector3(255, 185, 0));
        m_ColorList.Add(new Vector3(255, 112, 84));
        m_ColorList.Add(new Vector3(26, 132, 255));

        // The coroutine is started by name so StopCoroutine("Loop") can stop it.
        StartCoroutine("Loop");
    }

    void OnDisable()
    {
        m_isDisable = true;
    }

    void OnEnable()
    {
        // Disabling an object stops its coroutines, so Loop is restarted here. On the first enable
        // the flag is still false, so this does not start Loop a second time after Start.
        if (m_isDisable)
        {
            StopCoroutine("Loop");
            StartCoroutine("Loop");

            m_isDisable = false;
        }
    }
	
    IEnumerator Loop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);

            Vector3 _color = Vector3.Lerp(m_ColorList[m_Index], m_ColorList[m_curIndex], m_Distance);

            // Multiplies by about 1/255 to map 0–255 channels to Unity's 0–1 range.
            m_BG.color = new Color(0.003921569f * _color.x, 0.003921569f * _color.y,
                0.003921569f * _color.z);

            m_Distance += 0.0001f;

            if (m_Distance >= 1.0f)
            {
                m_Index++;
                m_curIndex++;

                if (m_Index >= m_ColorList.Count)
                    m_Index = 0;

                if (m_curIndex >= m_ColorList.Count)
                    m_curIndex = 0;

                m_Distance = 0;
            }
        }
    }
}
