using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Popup for buying one power-up item; Set_Item fills it for a ball type and Set_Buy spends gems on
/// that same type, so Set_Item must run before Set_Buy.
/// </summary>
public class Shop_Item_BuyPopup : UI_Popup_Base
{
	public UILabel		m_Title;
	public UILabel		m_TitleShadow;
	
	public UILabel		m_Text;
	public UILabel		m_TextShadow;
	
	public UILabel		m_Price;
	public UILabel		m_PriceShadow;
	
	public List<GameObject>	m_BananaList = new List<GameObject>();
	public List<GameObject>	m_BombList = new List<GameObject>();
	public List<GameObject>	m_BeamList = new List<GameObject>();
	
	private Shop_Item_Manager	m_Shop_Item_Manager;

	private COMMON.eBallType	m_CurBallType = COMMON.eBallType.eBall_Non;

	private void OnDestroy()
	{
		m_BananaList.Clear();
		m_BananaList = null;
		
		m_BombList.Clear();
		m_BombList = null;
		
		m_BeamList.Clear();
		m_BeamList = null;
		
		m_Title = null;
		m_TitleShadow = null;
		
		m_Text = null;
		m_TextShadow = null;
		
		m_Price = null;
		m_PriceShadow = null;

		m_Shop_Item_Manager = null;
	}

	public void	Set_Item(COMMON.eBallType _ballType)
	{
		// The manager is looked up lazily because this popup can be set before its own start-up
		// code has run; Shop_Item_Manager.Shared is only set once that manager's Awake has run.
		if(m_Shop_Item_Manager == null)
		{
			m_Shop_Item_Manager = Shop_Item_Manager.Shared;
		}
		
		m_CurBallType = _ballType;

		// Hide every icon of all three groups first, so only the icon for the new type stays shown
		// when the popup is reused for another item.
		for(int i = 0; i < m_BananaList.Count; i++)
		{
			if(m_BananaList[i].activeSelf == true)
			{
				m_BananaList[i].SetActive(false);
			}
		}
		
		for(int i = 0; i < m_BombList.Count; i++)
		{
			if(m_BombList[i].activeSelf == true)
			{
				m_BombList[i].SetActive(false);
			}
		}
		
		for(int i = 0; i < m_BeamList.Count; i++)
		{
			if(m_BeamList[i].activeSelf == true)
			{
				m_BeamList[i].SetActive(false);
			}
		}

		// Types strictly between eBall_Banana and eBall_Bomb are banana items; the free first
		// skin itself shows nothing here.
		if(_ballType > COMMON.eBallType.eBall_Banana && _ballType < COMMON.eBallType.eBall_Bomb)
		{
			// Icon and price lists are indexed from the first type after the free skin, so the
			// free skin plus 1 gives index 0.
			m_BananaList[(int)_ballType - (int)COMMON.eBallType.eBall_Banana - 1].SetActive(true);
			
			// Title and text lists are indexed by the offset without the minus one, unlike the
			// icon and price lists, so for the free skin plus 1 this reads index 1; index 0 of
			// the seven localized strings is the free skin's.
			m_Title.text = m_Shop_Item_Manager.m_Banana_Title_List[(int)_ballType - (int)COMMON.eBallType.eBall_Banana];
			m_TitleShadow.text = m_Title.text;
			
			m_Text.text = m_Shop_Item_Manager.m_Banana_Text_List[(int)_ballType - (int)COMMON.eBallType.eBall_Banana];
			m_TextShadow.text = m_Text.text;
			
			m_Price.text = PriceManager.Shared.m_BananaPrice_List[(int)_ballType - (int)COMMON.eBallType.eBall_Banana - 1].m_Price.ToString();
			m_PriceShadow.text = m_Price.text;
		}
		else if(_ballType > COMMON.eBallType.eBall_Bomb && _ballType < COMMON.eBallType.eBall_Beam)
		{
			m_BombList[(int)_ballType - (int)COMMON.eBallType.eBall_Bomb - 1].SetActive(true);
			
			m_Title.text = m_Shop_Item_Manager.m_Bomb_Title_List[(int)_ballType - (int)COMMON.eBallType.eBall_Bomb];
			m_TitleShadow.text = m_Title.text;
			
			m_Text.text = m_Shop_Item_Manager.m_Bomb_Text_List[(int)_ballType - (int)COMMON.eBallType.eBall_Bomb];
			m_TextShadow.text = m_Text.text;
			
			m_Price.text = PriceManager.Shared.m_BombPrice_List[(int)_ballType - (int)COMMON.eBallType.eBall_Bomb - 1].m_Price.ToString();
			m_PriceShadow.text = m_Price.text;
		}
		else if(_ballType > COMMON.eBallType.eBall_Beam)
		{
			m_BeamList[(int)_ballType - (int)COMMON.eBallType.eBall_Beam - 1].SetActive(true);
			
			// As with bananas, title and text use the offset without the minus one; there are only
			// six beam strings, so offset 5 is the last index they hold.
			m_Title.text = m_Shop_Item_Manager.m_Beam_Title_List[(int)_ballType - (int)COMMON.eBallType.eBall_Beam];
			m_TitleShadow.text = m_Title.text;
			
			m_Text.text = m_Shop_Item_Manager.m_Beam_Text_List[(int)_ballType - (int)COMMON.eBallType.eBall_Beam];
			m_TextShadow.text = m_Text.text;
			
			m_Price.text = PriceManager.Shared.m_BeamPrice_List[(int)_ballType - (int)COMMON.eBallType.eBall_Beam - 1].m_Price.ToString();
			m_PriceShadow.text = m_Price.text;
		}
	}
	
	/// <summary>
	/// Charges the price for m_CurBallType and, on success, saves the purchase and updates the
	/// matching shop list; a failed charge sends the player to the gem shop instead.
	/// </summary>
	public void	Set_Buy()
	{
		// Unlike Set_Item, this range includes the free first skin, and for it the price index
		// works out to -1.
		if(m_CurBallType >= COMMON.eBallType.eBall_Banana && m_CurBallType <= COMMON.eBallType.eBall_Note)
		{
			if(Shop_MyGem_Controller.Shared.Use_Gem(PriceManager.Shared.m_BananaPrice_List[(int)m_CurBallType - (int)COMMON.eBallType.eBall_Banana - 1].m_Price) == true)
			{
				// The purchase flag is saved under a key built from the enum's numeric value, so
				// renumbering COMMON.eBallType changes which saved key each item reads.
				DataManager.Shard.Save_Data("Item_" + ((int)m_CurBallType).ToString() + "_Buy", "True");
				Shop_Banana_List.Shared.Set_Item(m_CurBallType, true);
				Shop_Banana_List.Shared.Show_BuyEffect();
				
				SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
				
				Hide_Popup();
			}
			else
			{
				UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
			}
		}
		else if(m_CurBallType >= COMMON.eBallType.eBall_Bomb && m_CurBallType <= COMMON.eBallType.eBall_FootBall)
		{
			if(Shop_MyGem_Controller.Shared.Use_Gem(PriceManager.Shared.m_BombPrice_List[(int)m_CurBallType - (int)COMMON.eBallType.eBall_Bomb - 1].m_Price) == true)
			{
				DataManager.Shard.Save_Data("Item_" + ((int)m_CurBallType).ToString() + "_Buy", "True");
				Shop_Bomb_List.Shared.Set_Item(m_CurBallType, true);
				Shop_Bomb_List.Shared.Show_BuyEffect();
				
				SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
				
				Hide_Popup();
			}
			else
			{
				UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
			}
		}
		else if(m_CurBallType >= COMMON.eBallType.eBall_Beam && m_CurBallType <= COMMON.eBallType.eBall_Beam_6)
		{
			if(Shop_MyGem_Controller.Shared.Use_Gem(PriceManager.Shared.m_BeamPrice_List[(int)m_CurBallType - (int)COMMON.eBallType.eBall_Beam - 1].m_Price) == true)
			{
				DataManager.Shard.Save_Data("Item_" + ((int)m_CurBallType).ToString() + "_Buy", "True");
				Shop_Beam_List.Shared.Set_Item(m_CurBallType, true);
				Shop_Beam_List.Shared.Show_BuyEffect();
				
				SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
				
				Hide_Popup();
			}
			else
			{
				UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
			}
		}
	}
}
