/*
 * Drives the fever gauge and two timed power-up icons. Get_Amount fills m_CurGage, clamped to 1,
 * while neither fever nor game over is on; at 1 it calls InGame_Manager.Set_FeverMode.
 * Set_FeverGage starts EndLoop, which drains the gauge and shows the end star effect near the
 * bottom. On_DirectionRevers and On_PowerBall each show an icon at full fill and restart a
 * coroutine that drains it. Direction reverse also turns TouchController's mirrored aiming on, and
 * turns it off again when its icon empties.
 */
using UnityEngine;
using System.Collections;

public class InGame_GetFeverGage : MonoBehaviour
{
	//============================================================//
	public UI2DSprite m_GageIn;
	public UI2DSprite m_GageEffect;
	public UI2DSprite m_DirectionRevers;
	public UI2DSprite m_DirectionReversShadow;
	public UI2DSprite m_PowerBall;
	public UI2DSprite m_PowerBallShadow;
	
	/// <summary>
	/// Filling clamps this to at most 1, but EndLoop stops at the first value at or below 0, so it
	/// can end slightly negative.
	/// </summary>
	float m_CurGage = 0f;
	
	static InGame_GetFeverGage m_Instance = null;
	public static InGame_GetFeverGage Shared
	{
		get {
			return m_Instance;
		}
	}
	
	InGame_Manager m_InGame_Manager;
	TouchController m_TouchController;
	//============================================================//
	void OnDestroy()
	{
		this.m_GageIn = null;
		this.m_GageEffect = null;
		this.m_DirectionRevers = null;
		this.m_DirectionReversShadow = null;
		this.m_PowerBall = null;
		this.m_PowerBallShadow = null;
		m_InGame_Manager = null;
		m_TouchController = null;
		m_Instance = null;
	}
	
	//============================================================//
	void Awake()
	{
		m_Instance = this;
		
		m_GageIn.fillAmount = m_CurGage;
		m_GageEffect.fillAmount = m_CurGage;
		
		m_InGame_Manager = InGame_Manager.Shared;
		m_TouchController = TouchController.Shared;
	}
	
	//============================================================//
	public void Get_Amount(float _gage)
	{
		if(m_InGame_Manager == null)
			m_InGame_Manager = InGame_Manager.Shared;
		// Gauge input is ignored after game over and while fever runs, so fever cannot retrigger
		// during a drain.
		if(m_InGame_Manager.m_isGameOver)
			return;
		
		bool isFever = m_InGame_Manager.Get_FeverMode();
		if(isFever == false)
		{
			m_CurGage += _gage;
			// Example: 0.7 + 0.5 is clamped to 1, which reaches the threshold and starts fever.
			if(m_CurGage > 1)
				m_CurGage = 1f;
			
			m_GageIn.fillAmount = m_CurGage;
			m_GageEffect.fillAmount = m_CurGage;
			
			if(m_CurGage >= 1)
			{
				m_InGame_Manager.Set_FeverMode();
			}
		}
	}
	
	//============================================================//
	public void Set_FeverGage()
	{
		// Started by name. The loop runs until the gauge reaches 0.
		StartCoroutine("EndLoop");
	}
	
	//============================================================//
	IEnumerator EndLoop()
	{
		//【フィーバー終了の少し前に星のエフェクトを出現させるよ】
		//最初のトグルが無いと10秒前からでちゃうよ
		bool _isEndStarEffect = false;
		
		//============================//
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			// Starting from 1, 1 / 0.0016249999 ≈ 615.4, so about 616 steps of at least 0.01 s
			// empty the gauge.
			m_CurGage -= 0.0016249999f;//80ブロック障害ブロック無し
			m_GageIn.fillAmount = m_CurGage;
			m_GageEffect.fillAmount = m_CurGage;
			
			//============================//
			//フィーバー終了
			if(m_CurGage <= 0)
			{
				break;
			}
			//終了10秒前の星エフェクト
			else if(m_CurGage <= 0.01f && !_isEndStarEffect)
			{
				if(m_InGame_Manager == null)
					m_InGame_Manager = InGame_Manager.Shared;
				
				// The flag keeps the star effect to once per drain. The 0.01 threshold is hit
				// about 6 steps before empty.
				m_InGame_Manager.Set_EndFeverStarEffect();
				_isEndStarEffect = true;
			}
			
		}
	}
	
	//============================================================//
	public void On_DirectionRevers()
	{
		m_DirectionRevers.gameObject.SetActive(true);
		m_DirectionRevers.fillAmount = 1f;
		m_DirectionReversShadow.fillAmount = 1f;
		if(m_TouchController == null)
			m_TouchController = TouchController.Shared;
		m_TouchController.Set_DirectionRevers(true);
		
		// Stopping first means a repeat pickup restarts the timer at full instead of running two
		// drains together.
		StopCoroutine("DirectionReversLoop");
		StartCoroutine("DirectionReversLoop");
	}
	
	IEnumerator DirectionReversLoop()
	{
		//============================//
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			// Drain is scaled by frame time at 0.1 per second, so the icon empties in about 10 s
			// whatever the frame rate.
			m_DirectionRevers.fillAmount -= 0.1f * Time.deltaTime;//80ブロック障害ブロック無し
			m_DirectionReversShadow.fillAmount = m_DirectionRevers.fillAmount;
			
			//============================//
			if(m_DirectionRevers.fillAmount <= 0)
			{
				// Mirrored aiming is switched off here once the fill runs out.
				End_DirectionRevers();
				break;
			}
		}
	}
	
	void End_DirectionRevers()
	{
		m_DirectionRevers.gameObject.SetActive(false);
		if(m_TouchController == null)
			m_TouchController = TouchController.Shared;
		m_TouchController.Set_DirectionRevers(false);
	}
	
	
	//============================================================//
	public void On_PowerBall()
	{
		m_PowerBall.gameObject.SetActive(true);
		m_PowerBall.fillAmount = 1f;
		m_PowerBallShadow.fillAmount = 1f;
		
		StopCoroutine("PowerBallLoop");
		StartCoroutine("PowerBallLoop");
	}
	
	IEnumerator PowerBallLoop()
	{
		//============================//
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			m_PowerBall.fillAmount -= 0.1f * Time.deltaTime;//80ブロック障害ブロック無し
			m_PowerBallShadow.fillAmount = m_PowerBall.fillAmount;
			
			//============================//
			if(m_PowerBall.fillAmount <= 0)
			{
				End_PowerBall();
				break;
			}
		}
	}
	
	void End_PowerBall()
	{
		m_PowerBall.gameObject.SetActive(false);
	}
	
	//============================================================//
	public bool Get_isOnPowerBall()
	{
		// The power ball counts as on exactly while its icon object is active, which PowerBallLoop
		// clears when the fill hits 0.
		return m_PowerBall.gameObject.activeSelf;
	}
}
