/*
 * Holds the item shop's localized strings and opens its buy popup. Awake registers the instance as
 * Shared, marks the item shop as the current scene for the Android button manager, and loads seven
 * banana, seven bomb and six beam title and text pairs from LanguageManager.
 * Shop_Item_BuyPopup.Set_Item reads these lists through Shared, so Awake must have run before
 * Show_BuyPopup is used. The two Scene methods only request a scene change.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop_Item_Manager : MonoBehaviour
{
	/// <summary>
	/// Shown and then filled by Show_BuyPopup.
	/// </summary>
	public Shop_Item_BuyPopup		m_Buy_Popup;
	private LanguageManager			m_LanguageManager;
	
	/// <summary>
	/// Filled in Awake and read by index from the buy popup's Set_Item.
	/// </summary>
	[HideInInspector]
	public List<string>		m_Banana_Title_List = new List<string>();
	[HideInInspector]
	public List<string>		m_Banana_Text_List = new List<string>();
	
	[HideInInspector]
	public List<string>		m_Bomb_Title_List = new List<string>();
	[HideInInspector]
	public List<string>		m_Bomb_Text_List = new List<string>();
	
	[HideInInspector]
	public List<string>		m_Beam_Title_List = new List<string>();
	[HideInInspector]
	public List<string>		m_Beam_Text_List = new List<string>();

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null outside that lifetime.
	/// </summary>
	private static Shop_Item_Manager m_Instance = null;
	
	public static Shop_Item_Manager Shared
	{
		get { return m_Instance; }
	}
	
	/// <summary>
	/// Drops the lists and the static instance so Shared does not return a destroyed manager.
	/// </summary>
	private void OnDestroy()
	{
		m_Buy_Popup = null;
		
		m_Banana_Title_List.Clear();
		m_Banana_Title_List = null;
		
		m_Banana_Text_List.Clear();
		m_Banana_Text_List = null;
		
		m_Bomb_Title_List.Clear();
		m_Bomb_Title_List = null;
		
		m_Bomb_Text_List.Clear();
		m_Bomb_Text_List = null;
		
		m_Beam_Title_List.Clear();
		m_Beam_Title_List = null;
		
		m_Beam_Text_List.Clear();
		m_Beam_Text_List = null;

		m_LanguageManager = null;
		
		m_Instance = null;
	}
	
	private void Awake()
	{
		m_Instance = this;

		// Registers the item shop as the current scene with the Android button manager.
		AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eShop_Item);

		// Strings are looked up once here, so the lists keep the language that was active at
		// Awake.
		m_LanguageManager = LanguageManager.GetInstance();

		// Order matters: the popup indexes these lists by the item type's offset from its group's
		// first item, so entry N sits at index N-1.
		m_Banana_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaTitle_1"));
		m_Banana_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaTitle_2"));
		m_Banana_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaTitle_3"));
		m_Banana_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaTitle_4"));
		m_Banana_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaTitle_5"));
		m_Banana_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaTitle_6"));
		m_Banana_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaTitle_7"));

		// Descriptions follow the same numbering as the titles, so the title and text at one index
		// belong together.
		m_Banana_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaText_1"));
		m_Banana_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaText_2"));
		m_Banana_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaText_3"));
		m_Banana_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaText_4"));
		m_Banana_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaText_5"));
		m_Banana_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaText_6"));
		m_Banana_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BananaText_7"));

		// Bomb lists mirror the banana lists, with seven entries each.
		m_Bomb_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombTitle_1"));
		m_Bomb_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombTitle_2"));
		m_Bomb_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombTitle_3"));
		m_Bomb_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombTitle_4"));
		m_Bomb_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombTitle_5"));
		m_Bomb_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombTitle_6"));
		m_Bomb_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombTitle_7"));

		m_Bomb_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombText_1"));
		m_Bomb_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombText_2"));
		m_Bomb_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombText_3"));
		m_Bomb_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombText_4"));
		m_Bomb_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombText_5"));
		m_Bomb_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombText_6"));
		m_Bomb_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BombText_7"));

		// Beam lists have six entries, one fewer than the other groups.
		m_Beam_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamTitle_1"));
		m_Beam_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamTitle_2"));
		m_Beam_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamTitle_3"));
		m_Beam_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamTitle_4"));
		m_Beam_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamTitle_5"));
		m_Beam_Title_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamTitle_6"));

		m_Beam_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamText_1"));
		m_Beam_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamText_2"));
		m_Beam_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamText_3"));
		m_Beam_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamText_4"));
		m_Beam_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamText_5"));
		m_Beam_Text_List.Add(m_LanguageManager.GetWord("#Shop_Item_BeamText_6"));
	}

	/// <summary>
	/// The popup is shown before Set_Item fills it, so its icons, labels and price are set on a
	/// popup that is already visible.
	/// </summary>
	public void	Show_BuyPopup(COMMON.eBallType _ballType)
	{
		m_Buy_Popup.Show_Popup();
		m_Buy_Popup.Set_Item(_ballType);
	}
	
	/// <summary>
	/// Returns to the main shop scene.
	/// </summary>
	public void Scene_Shop()
	{
		UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop);
	}
	
	/// <summary>
	/// Goes to the gem shop scene, the same target the popup uses when Use_Gem fails.
	/// </summary>
	public void Scene_Shop_Gem()
	{
		UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
	}
}
