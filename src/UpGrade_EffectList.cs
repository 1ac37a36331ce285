/*
 * Replays one effect object from a list, chosen by a 1-based index.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class UpGrade_EffectList : MonoBehaviour
{
    public List<GameObject> m_EffectList = new List<GameObject>();

    private void OnDestroy()
    {
        m_EffectList.Clear();
        m_EffectList = null;
    }

    public void Set_UpGradeEffect(int _index)
    {
        // Index 1 maps to element 0. Switching the object off and then on makes an already active
        // object enable again. An index of 0 or past Count throws.
        m_EffectList[_index - 1].SetActive(false);
        m_EffectList[_index - 1].SetActive(true);
    }
}
