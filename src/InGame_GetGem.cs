/*
 * Singleton that counts gems collected this run. It shows the total on a label and its shadow, and
 * plays a get animation on each Get_Gem.
 */
using UnityEngine;

public class InGame_GetGem : MonoBehaviour
{
    public Animator m_Animator;
    public UILabel m_Label;
    public UILabel m_ShadowLabel;

   
	static InGame_GetGem m_Instance = null;
	public static InGame_GetGem Shared
	{
		get {
			return m_Instance;
		}
	}

	/// <summary>
	/// Only Get_Gem changes it, and Awake shows its starting 0 on both labels.
	/// </summary>
	int m_CurGem;

    void OnDestroy()
    {
        this.m_Animator = null;
        this.m_Label = null;
        this.m_ShadowLabel = null;
		m_Instance = null;
    }

	void Awake()
	{
		m_Instance = this;
		m_Label.text = m_CurGem.ToString();
		m_ShadowLabel.text = m_Label.text;
	}

	public void Get_Ani()
	{
		m_Animator.SetTrigger("_isGet");
	}

	public void Get_Gem(int _gem)
	{
		Get_Ani();
		m_CurGem += _gem;
		m_Label.text = m_CurGem.ToString();
		m_ShadowLabel.text = m_Label.text;
	}

	public int Get_CurGem() { return m_CurGem; }
}
