/*
 * Shows the current level as "LEVEL n" on a label and its shadow, restarts the object's enable
 * cycle, and plays a level-up sound for any level above one.
 */
using UnityEngine;
using System.Text;

public class InGame_Level : MonoBehaviour
{
    public UILabel m_Level = null;
    public UILabel m_LevelShadow = null;

    StringBuilder m_Level_String = new StringBuilder();

    private void OnDestroy()
    {
        m_Level = null;
        m_LevelShadow = null;

        m_Level_String = null;
    }

    public void Set_Level(int _Level)
    {
        // Switching the object off and on reruns OnDisable and OnEnable on its components for
        // every new level.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        
        // The builder is reused across calls; setting Length to zero empties it, so for example
        // level 3 yields "LEVEL 3".
        m_Level_String.Length = 0;
        m_Level_String.Append("LEVEL ");
        m_Level_String.Append(_Level);
        m_Level.text = m_Level_String.ToString();
        m_LevelShadow.text = m_Level.text;

        if (_Level > 1)
        {
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_LevelUP);
        }
    }
}
