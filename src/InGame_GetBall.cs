/*
 * Singleton, reached through Shared, that plays a get animation and forwards collected balls, with
 * the item flag, to InGame_Gage.Add_Ball.
 */
using UnityEngine;

public class InGame_GetBall : MonoBehaviour
{
    public Animator m_Animator;   

	static InGame_GetBall m_Instance = null;
	public static InGame_GetBall Shared
	{
		get {
			return m_Instance;
		}
	}

	InGame_Gage m_InGame_Gage;

    void OnDestroy()
    {
        this.m_Animator = null;
		this.m_InGame_Gage = null;
		m_Instance = null;
    }

	void Awake()
	{
		m_Instance = this;
		// InGame_Gage.Shared may still be null during Awake, so Get_Ball looks it up again when
		// needed.
		m_InGame_Gage = InGame_Gage.Shared;
	}

	public void Get_Ani()
	{
		m_Animator.SetTrigger("_isGet");
	}

	public void Get_Ball(int _count=1, bool _isUseItem=false)
	{
		Get_Ani();
		if(m_InGame_Gage == null)
			m_InGame_Gage = InGame_Gage.Shared;
		m_InGame_Gage.Add_Ball(_count, _isUseItem);
	}
}
