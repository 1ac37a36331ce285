/*
 * Singleton that totals the score for this run. It mirrors the total on a label and its shadow,
 * and plays a get animation on each Get_Score.
 */
using UnityEngine;

public class InGame_GetScore : MonoBehaviour
{
    public Animator m_Animator;
    public UILabel m_Label;
    public UILabel m_ShadowLabel;   

	static InGame_GetScore m_Instance = null;
	public static InGame_GetScore Shared
	{
		get {
			return m_Instance;
		}
	}

	/// <summary>
	/// Only Get_Score adds to it, and Awake writes its starting 0 to both labels.
	/// </summary>
	int m_CurScore;

    void OnDestroy()
    {
        m_Animator = null;
        m_Label = null;        
        m_ShadowLabel = null;
		m_Instance = null;
    }

	void Awake()
	{
		m_Instance = this;
		m_Label.text = m_CurScore.ToString();
		m_ShadowLabel.text = m_Label.text;
	}

	public void Get_Ani()
	{
		m_Animator.SetTrigger("_isGet");
	}

	public void Get_Score(int _score)
	{
		Get_Ani();
		m_CurScore += _score;
		m_Label.text = m_CurScore.ToString();
		m_ShadowLabel.text = m_Label.text;
	}

	public int Get_CurScore() { return m_CurScore; }
}
