/*
 * Runs the game-over continue countdown. While this object is enabled, a coroutine drains the time
 * icon's fill and, once it is empty, calls BallController.Set_BlockDie_GameOver. Show_Video stops
 * the countdown and asks AdsManager for a rewarded ad. Set_GameOverContinue grants 10 balls
 * through the gem effect, restarts the ball game-over check, hides this object and resumes the
 * block rise loop.
 */
using UnityEngine;
using System.Collections;

public class InGame_GameOverTime : MonoBehaviour
{
	//============================================================//
	public UI2DSprite m_Icon_Time;

	BallController m_BallController;
	Effect_Gem_Controller m_Effect_Gem_Controller;
	BlockList_Controller m_BlockList_Controller;
	//============================================================//
	void OnDestroy()
	{
		this.StopAllCoroutines();
		m_Icon_Time = null;
		m_BallController = null;
		m_Effect_Gem_Controller = null;
		m_BlockList_Controller = null;
	}
	//============================================================//
	void OnEnable()
	{
		if(m_BallController == null)
			m_BallController = BallController.Shared;
		if(m_Effect_Gem_Controller == null)
			m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
		if(m_BlockList_Controller == null)
			m_BlockList_Controller = BlockList_Controller.Shared;
			
		m_Icon_Time.fillAmount = 1;
		
		// The coroutine is started by name so that Show_Video can stop it by the same name. Each
		// enable restarts the countdown from a full icon.
		StartCoroutine("Time_Loop");
	}
	
	//============================================================//
	IEnumerator Time_Loop()
	{
		//============================//
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			
			// Emptying takes 250 steps of 0.004, each after at least 0.01 s. A wait shorter than a
			// frame lasts a frame, so at 60 fps this is about 4 s.
			m_Icon_Time.fillAmount -= 0.004f;
			if(m_Icon_Time.fillAmount <= 0)
			{
				m_Icon_Time.fillAmount = 0;
				
				if(m_BallController == null)
					m_BallController = BallController.Shared;
				// This deactivates this object (BallController.m_GameOver_Time), which ends the loop.
				m_BallController.Set_BlockDie_GameOver();
			}
		}
	}
	
	//============================================================//
	public void Show_Video()
	{
		this.StopCoroutine("Time_Loop");
		AdsManager.GetInstance().Show_UnityRewardAd();
	}
	
	//============================================================//
	public void Set_GameOverContinue()
	{
		if(m_Effect_Gem_Controller == null)
			m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
		m_Effect_Gem_Controller.Set_GetBall(10, Vector3.zero);
		
		//ボール生成
		if(m_BallController == null)
			m_BallController = BallController.Shared;
		m_BallController.Set_GameOverCheck_Coroutine();
		
		// Deactivating the object also stops the countdown coroutine running on it.
		this.gameObject.SetActive(false);

		if(m_BlockList_Controller == null)
			m_BlockList_Controller = BlockList_Controller.Shared;
		m_BlockList_Controller.Play_Up_Loop();
	}
}
