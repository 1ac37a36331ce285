/*
 * Shows a button that trades 150 gems for a full fever gauge. Start shows the icon for the saved
 * beam ball and hides the button when the saved gem count is under 150. Set_Fever rereads the
 * gems, takes off 150 and saves the balance. It then fills InGame_GetFeverGage by 1 and hides the
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGame_FeverBuyButton : MonoBehaviour 
{
	public List<Sprite> m_BeamIconList = new List<Sprite>();
	public UI2DSprite m_Beam;

	DataManager m_DataManager;
	InGame_GetFeverGage m_InGame_GetFeverGage;
	/// <summary>
	/// Stays 0 when "MyGem" was never saved, which hides the button in Start.
	/// </summary>
	int m_MyCurGem;

	void OnDestroy()
	{
		this.m_BeamIconList.Clear();
		this.m_BeamIconList = null;
		this.m_Beam = null;
		this.m_DataManager = null;
		this.m_InGame_GetFeverGage = null;
	}

	void Start() 
	{
		m_DataManager = DataManager.Shard;
		m_InGame_GetFeverGage = InGame_GetFeverGage.Shared;


		//【選択中のボール】
		string curBall = m_DataManager.Load_Data("Select_Beam");
		int index = (int)COMMON.eBallType.eBall_Beam;
		COMMON.eBallType curBallIndex = COMMON.eBallType.eBall_Beam;
		if(curBall != null)
		{
			index = int.Parse(curBall);
			curBallIndex = (COMMON.eBallType)index;
		}


		// The icon list starts at eBall_Beam, so the selected type minus eBall_Beam gives the
		// slot. With no saved selection that is slot 0.
		this.m_Beam.sprite2D = this.m_BeamIconList[(int)curBallIndex - (int)COMMON.eBallType.eBall_Beam];


		//【今のGem】
		string curGem = m_DataManager.Load_Data("MyGem");
		if(curGem != null)
		{
			m_MyCurGem = int.Parse(curGem);
		}


		//150未満なら見えない
		if(150 > m_MyCurGem)
		{
			this.gameObject.SetActive(false);
		}

	}

	public void Set_Hide()
	{
		this.gameObject.SetActive(false);
	}
	public void Set_Fever()
	{
		if(m_DataManager == null)
			m_DataManager = DataManager.Shard;

		//【今のGem】
		string curGem = m_DataManager.Load_Data("MyGem");
		if(curGem != null)
		{
			m_MyCurGem = int.Parse(curGem);
		}

		// Example: 170 gems becomes 20 and is saved. Below 150 nothing changes and the button
		// stays visible.
		if(m_MyCurGem >= 150)
		{
			m_MyCurGem -= 150;
			
			m_DataManager.Save_Data("MyGem", m_MyCurGem.ToString());
				
			if(m_InGame_GetFeverGage == null)
				m_InGame_GetFeverGage = InGame_GetFeverGage.Shared;
			m_InGame_GetFeverGage.Get_Amount(1f);
			
			this.Set_Hide();
		}
	}
}
