/*
 * Drives a paged marble list in the shop. One page is shown at a time, with left and right arrows
 * and a "current/total" label, and choosing a marble fills name, description and bonus labels plus
 * their shadow copies. Start restores the saved selection by jumping to the page that holds its
 * index, at six buttons per page, and switching that button on. Buttons and previews are looked up
 * by the ball type's integer value, so their lists must follow the enum order. Set_CurBallType
 * swaps the highlighted marble, while Set_Ball marks a marble as bought and refreshes every
 * button's shop mark.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Marble_List : MonoBehaviour
{
	public GameObject			m_LeftButton;
	public GameObject			m_RightButton;
	
	public UILabel				m_PageNum_Label;
	public UILabel				m_PageNum_LabelShadow;
	
	public UILabel				m_Name_Label;
	public UILabel				m_NameShadow_Label;
	
	public UILabel				m_Text_Label;
	public UILabel				m_TextShadow_Label;
	
	public UILabel				m_BonusCount_Label;
	public UILabel				m_BonusCountShadow_Label;
	
	public Shop_Buy_Button		m_Shop_Buy_Button;

	/// <summary>
	/// One GameObject per page; page numbers are 1-based, so page p is element p-1.
	/// </summary>
	public List<GameObject>		m_MarblePage_List = new List<GameObject>();
	/// <summary>
	/// Indexed by (int)eBallType, and in Start by the saved selection value.
	/// </summary>
	public List<Shop_Ball_Button>			m_MarbleButton_List = new List<Shop_Ball_Button>();
	/// <summary>
	/// Preview objects, also indexed by (int)eBallType; a preview is shown only when _isBuy is
	/// true.
	/// </summary>
	public List<GameObject>		m_MarbleSample_List = new List<GameObject>();

	private LanguageManager				m_LanguageManager;
	
	/// <summary>
	/// eBall_Non means nothing is selected, so Set_CurBallType has no previous button to switch
	/// off.
	/// </summary>
	private COMMON.eBallType	m_CurBallType = COMMON.eBallType.eBall_Non;
	
	/// <summary>
	/// 1-based current page, kept between 1 and the page count by Left and Right.
	/// </summary>
	private int	m_curPage = 1;
	
	private StringBuilder m_PageNum_String = new StringBuilder();

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Shared is null outside that lifetime.
	/// </summary>
	private static Marble_List m_Instance = null;
	
	public static Marble_List Shared
	{
		get { return m_Instance; }
	}
	
	/// <summary>
	/// Clears the lists and drops references, including the static instance, so Shared stops
	/// returning this destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		m_MarblePage_List.Clear();
		m_MarblePage_List = null;
		
		m_MarbleButton_List.Clear();
		m_MarbleButton_List = null;
		
		m_MarbleSample_List.Clear();
		m_MarbleSample_List = null;
		
		m_LeftButton = null;
		m_RightButton = null;
		
		m_PageNum_Label = null;
		m_PageNum_LabelShadow = null;
		
		m_Name_Label = null;
		m_NameShadow_Label = null;
		
		m_Text_Label = null;
		m_TextShadow_Label = null;
		
		m_BonusCount_Label = null;
		m_BonusCountShadow_Label = null;
		
		m_Shop_Buy_Button = null;
		
		m_PageNum_String = null;
		m_LanguageManager = null;
		m_Instance = null;
	}
	
	/// <summary>
	/// The list starts on page 1, so the left arrow is hidden; the right arrow is hidden too when
	/// there is only one page.
	/// </summary>
	private void Awake()
	{
		m_Instance = this;
		
		m_LanguageManager = LanguageManager.GetInstance();
		
		if(m_curPage == 1)
		{
			m_LeftButton.SetActive(false);
		}
		
		if(m_curPage == m_MarblePage_List.Count)
		{
			m_RightButton.SetActive(false);
		}
		
		Set_PageText();
	}

	private void Start()
	{
		int temp = 0;

		// With nothing saved, the selection stays at index 0, the first marble on page 1.
		string outValue = DataManager.Shard.Load_Data("Select_Marble"); 
		if(outValue != null)
			temp = System.Int32.Parse(outValue);

		// Both operands are ints, so the division truncates before CeilToInt sees it: saved index
		// 7 gives 7/6 = 1, which Set_Page turns into page 2, and index 5 stays on page 1.
		int page = Mathf.CeilToInt(temp / 6);

		Set_Page(page + 1);
		m_MarbleButton_List[temp].m_StartSound = true;
		m_MarbleButton_List[temp].BuyCheck();
		m_MarbleButton_List[temp].Set_On();
	}
	
	/// <summary>
	/// Fills the detail labels for a ball type. Each listed type maps to a Shop_Ball_Title_n and
	/// Shop_Ball_Text_n key pair, numbered 1 to 33 in case order, and then the shadows, bonus
	/// count, name position and buy button are updated.
	/// </summary>
	public void	Set_Button(COMMON.eBallType _ballType)
	{
		// Fetched lazily when the field is still null, so the method does not depend on Awake
		// having run.
		if(m_LanguageManager == null)
		{
			m_LanguageManager = LanguageManager.GetInstance();
		}
		
		switch(_ballType)
		{
		case COMMON.eBallType.eBall_Normal:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_1");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_1");
			break;
			
		case COMMON.eBallType.eBall_DominoMarble:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_2");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_2");
			break;
			
		case COMMON.eBallType.eBall_Bronze:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_3");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_3");
			break;
			
		case COMMON.eBallType.eBall_Silver:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_4");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_4");
			break;
			
		case COMMON.eBallType.eBall_Gold:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_5");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_5");
			break;
			
		case COMMON.eBallType.eBall_Twin:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_6");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_6");
			break;
			
		case COMMON.eBallType.eBall_Rainbow:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_7");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_7");
			break;
			
		case COMMON.eBallType.eBall_Star:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_8");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_8");
			break;
			
		case COMMON.eBallType.eBall_Bubble:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_9");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_9");
			break;
			
		case COMMON.eBallType.eBall_Cloud:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_10");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_10");
			break;
			
		case COMMON.eBallType.eBall_Blue:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_11");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_11");
			break;
			
		case COMMON.eBallType.eBall_Eye:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_12");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_12");
			break;
			
		case COMMON.eBallType.eBall_Fire:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_13");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_13");
			break;
			
		case COMMON.eBallType.eBall_Snow:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_14");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_14");
			break;
			
		case COMMON.eBallType.eBall_Leaf:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_15");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_15");
			break;
			
		case COMMON.eBallType.eBall_Finger:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_16");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_16");
			break;
			
		case COMMON.eBallType.eBall_Heart:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_17");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_17");
			break;
			
		case COMMON.eBallType.eBall_Key:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_18");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_18");
			break;
			
		case COMMON.eBallType.eBall_Clover:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_19");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_19");
			break;
			
		case COMMON.eBallType.eBall_Drum:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_20");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_20");
			break;
			
		case COMMON.eBallType.eBall_Wheel:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_21");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_21");
			break;
			
		case COMMON.eBallType.eBall_Soccerball:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_22");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_22");
			break;
			
		case COMMON.eBallType.eBall_Baseball:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_23");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_23");
			break;
			
		case COMMON.eBallType.eBall_basketball:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_24");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_24");
			break;
			
		case COMMON.eBallType.eBall_Rabbit:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_25");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_25");
			break;
			
		case COMMON.eBallType.eBall_Chipmunk:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_26");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_26");
			break;
			
		case COMMON.eBallType.eBall_Monkey:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_27");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_27");
			break;
			
		case COMMON.eBallType.eBall_Dog:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_28");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_28");
			break;
			
		case COMMON.eBallType.eBall_Cat:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_29");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_29");
			break;
			
		case COMMON.eBallType.eBall_Panda:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_30");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_30");
			break;

		case COMMON.eBallType.eBall_BronzeCoin:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_31");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_31");
			break;

		case COMMON.eBallType.eBall_SilverCoin:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_32");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_32");
			break;

		case COMMON.eBallType.eBall_GoldCoin:
			m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Title_33");
			m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Ball_Text_33");
			break;
			
		// Unlisted types, eBall_Non included, get an empty name and text; the bonus label set here
		// is rewritten below in either case.
		default:
			m_Name_Label.text = string.Empty;
			m_Text_Label.text = string.Empty;
			m_BonusCount_Label.text = "+0";
			break;
		}
		
		// Shadows are copied after the switch, so every branch, the default included, leaves them
		// matching.
		m_NameShadow_Label.text = m_Name_Label.text;
		m_TextShadow_Label.text = m_Text_Label.text;
		
		if(_ballType != COMMON.eBallType.eBall_Non)
		{
			// The bonus array is indexed by the enum's integer value: a type whose value is 3
			// reads m_Marble_BonusCount[3] and shows "+" followed by that number.
			m_BonusCount_Label.text = "+" + PriceManager.Shared.m_Marble_BonusCount[(int)_ballType].ToString();
		}
		else
		{
			m_BonusCount_Label.text = "+0";
		}
		
		m_BonusCountShadow_Label.text = m_BonusCount_Label.text;

		// English titles sit higher (y 2.8) than titles in other languages (y 1); x stays at 0.8.
		if(LanguageManager.GetInstance().GetLanguage() == SystemLanguage.English)
		{
			m_Name_Label.transform.localPosition = new Vector3(0.8f, 2.8f, 0);
		}
		else
		{
			m_Name_Label.transform.localPosition = new Vector3(0.8f, 1, 0);
		}
		
		m_Shop_Buy_Button.Set_BuyButton(_ballType);
	}
	
	/// <summary>
	/// Builds "current/total", so page 2 of 5 gives "2/5"; setting Length to 0 empties the reused
	/// builder first.
	/// </summary>
	private void Set_PageText()
	{
		m_PageNum_String.Length = 0;
		m_PageNum_String.Append(m_curPage);
		m_PageNum_String.Append("/");
		m_PageNum_String.Append(m_MarblePage_List.Count);

		m_PageNum_Label.text = m_PageNum_String.ToString();
		m_PageNum_LabelShadow.text = m_PageNum_Label.text;
	}
	
	/// <summary>
	/// Jumps straight to a 1-based page, valid from 1 to the page count. It hides the first page,
	/// not whichever page was shown before, and then shows the requested one.
	/// </summary>
	public void Set_Page(int _page)
	{
		m_curPage = _page;
		
		m_MarblePage_List[0].SetActive(false);
		m_MarblePage_List[m_curPage - 1].SetActive(true);
		
		// On the last page the right arrow is hidden; this method does not show it again for
		// earlier pages.
		if(m_curPage == m_MarblePage_List.Count)
		{
			m_RightButton.SetActive(false);
		}
		
		// Left is enabled past page 1.
		if(m_curPage > 1 && m_LeftButton.activeSelf == false)
		{
			m_LeftButton.SetActive(true);
		}
		
		Set_PageText();
	}

	/// <summary>
	/// Steps back one page when not on page 1: it hides the current page, shows the previous one,
	/// hides the left arrow on reaching page 1 and makes sure the right arrow is visible.
	/// </summary>
	public void Left()
	{
		if(m_curPage > 1)
		{
			m_MarblePage_List[m_curPage - 1].SetActive(false);
			m_curPage--;
			m_MarblePage_List[m_curPage - 1].SetActive(true);
			
			if(m_curPage == 1)
			{
				m_LeftButton.SetActive(false);
			}
			
			if(m_RightButton.activeSelf == false)
			{
				m_RightButton.SetActive(true);
			}
			
			Set_PageText();
		}
	}
	
	/// <summary>
	/// Mirror of Left: steps forward while below the page count, hiding the right arrow on reaching
	/// the last page and restoring the left arrow.
	/// </summary>
	public void Right()
	{
		if(m_curPage < m_MarblePage_List.Count)
		{
			m_MarblePage_List[m_curPage - 1].SetActive(false);
			m_curPage++;
			m_MarblePage_List[m_curPage - 1].SetActive(true);
			
			if(m_curPage == m_MarblePage_List.Count)
			{
				m_RightButton.SetActive(false);
			}
			
			if(m_LeftButton.activeSelf == false)
			{
				m_LeftButton.SetActive(true);
			}
			
			Set_PageText();
		}
	}
	
	/// <summary>
	/// Acts only when the type differs, so passing the current type again does nothing. The
	/// previous button is switched off and its preview hidden unless nothing was selected; the new
	/// preview is shown only when _isBuy is true, and then the labels are refreshed.
	/// </summary>
	public void Set_CurBallType(COMMON.eBallType _curballType, bool _isBuy)
	{
		if(m_CurBallType != _curballType)
		{
			if(m_CurBallType != COMMON.eBallType.eBall_Non)
			{
				m_MarbleButton_List[(int)m_CurBallType].Set_Off();
				m_MarbleSample_List[(int)m_CurBallType].SetActive(false);
			}
			
			m_CurBallType = _curballType;
			
			if(_isBuy == true)
			{
				m_MarbleSample_List[(int)m_CurBallType].SetActive(true);
				// The preview is activated first and then told through SendMessage to run
				// Show_Ball_Sample.
				m_MarbleSample_List[(int)m_CurBallType].SendMessage("Show_Ball_Sample");
			}
			
			Set_Button(m_CurBallType);
		}
	}
	
	/// <summary>
	/// Sets the type with no change check and without switching off the previous button. It marks
	/// that button as bought, lets every button refresh its shop mark, and then refreshes the
	/// labels.
	/// </summary>
	public void	Set_Ball(COMMON.eBallType _curballType, bool _isBuy)
	{
		m_CurBallType = _curballType;
		
		if(_isBuy == true)
		{
			m_MarbleSample_List[(int)m_CurBallType].SetActive(true);
			m_MarbleSample_List[(int)m_CurBallType].SendMessage("Show_Ball_Sample");
		}
		
		m_MarbleButton_List[(int)m_CurBallType].Set_BuyBall();
		
		for(int i = 0; i < m_MarbleButton_List.Count; i++)
		{
			m_MarbleButton_List[i].Set_ShopMark();
		}
		
		Set_Button(m_CurBallType);
	}
}
