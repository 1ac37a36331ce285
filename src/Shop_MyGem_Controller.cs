/*
 * Keeps the player's gem balance, shows it in a label and its shadow copy, and saves it under
 * "MyGem" after every change; Awake loads it and writes 0 when nothing is stored.
 */
using UnityEngine;

public class Shop_MyGem_Controller : MonoBehaviour {
    public UILabel   m_GemText;
    public UILabel   m_GemShadowText;

    public int    m_MyGem;

    private static Shop_MyGem_Controller m_Instance = null;
    public static Shop_MyGem_Controller Shared
    {
        get { return m_Instance; }
    }
    private void  OnDestroy()
    {
        m_GemText       = null;
        m_GemShadowText = null;
        m_Instance      = null;
    }
    void Awake()
    {
        m_Instance = this;

        // A stored value that is not an integer makes int.Parse throw.
        string str = DataManager.Shard.Load_Data("MyGem");
        if (str != null)
        {
            m_MyGem = int.Parse(str);
            m_GemText.text = m_MyGem.ToString();
            m_GemShadowText.text = m_GemText.text;
        }

        else 
        {
            m_MyGem = 0;
            DataManager.Shard.Save_Data("MyGem", m_MyGem.ToString());
            m_GemText.text = m_MyGem.ToString();
            m_GemShadowText.text = m_GemText.text;
        }
    }

    public void Add_Gem(int _add_Gem)
    {
        m_MyGem += _add_Gem;
        m_GemText.text = m_MyGem.ToString();
        m_GemShadowText.text = m_GemText.text;
        DataManager.Shard.Save_Data("MyGem", m_MyGem.ToString());
    }
    public bool Use_Gem(int _use_Gem)
    {
        // Spends only when the balance covers the cost; otherwise nothing changes and false is
        // returned. Example: a balance of 50 and a cost of 80 returns false and leaves 50.
        if (m_MyGem >= _use_Gem)
        {
            m_MyGem -= _use_Gem;
            m_GemText.text = m_MyGem.ToString();
            m_GemShadowText.text = m_GemText.text;
            DataManager.Shard.Save_Data("MyGem", m_MyGem.ToString());
            return true;
        }

        else return false;
    }
    public int Get_Gem()
    {
        return m_MyGem;
    }
}
