/*
 * Runs one in-game session as a scene-wide singleton. Awake registers the instance, caches shared
 * controllers, loads saved upgrade values and starts a coroutine that may spawn a lucky coin.
 * Fever mode is entered with Set_FeverMode and ended with Set_EndFeverStarEffect and then
 * Set_EndFeverMode, which swap backgrounds, effects, music and a spawned beam, and stop or restart
 * block checking. The pause popup freezes time, and each of its exit buttons restores time and
 * sound before changing scene. Other scripts reach its public fields, such as m_CurLuckyCoin,
 * through Shared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 인게임 관리자
/// </summary>
public class InGame_Manager : MonoBehaviour
{
	private	static	InGame_Manager	m_Instance 		= null;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this scene's manager wakes and
	/// after it is destroyed.
	/// </summary>
	public static InGame_Manager Shared
	{
		get
        {
			return m_Instance;
		}
	}
	
	public GameObject m_FeverBG;
	public GameObject m_FeverEffect;
	public GameObject m_FeverEffectText;
	
	/// <summary>
	/// Indexed by ball type minus eBall_Beam, so entry 0 is the beam for eBall_Beam and the list
	/// order must follow the enum.
	/// </summary>
	public List<GameObject> m_BeamList		= new List<GameObject>();
	public GameObject m_BG_Effect;
	/// <summary>
	/// The beam instantiated on entering fever mode; Set_EndFeverMode destroys it and Hide_TopMenu
	/// only deactivates it.
	/// </summary>
	private GameObject m_CurBeam;
	
	public bool m_isGameOver;		// 게임오버 체크
	
	/// <summary>
	/// Counts LevelUp calls since the last level gain and is reset to 0 on each level up.
	/// </summary>
	public int m_BlockCreateCount;
	public bool m_isFeverMode;			// 해당 모드일 경우 무한 수직 상승
	public bool m_isFeverModeReadyTime;	
	
	public int m_UpGrade_Gem_Appear;
	public int m_UpGrade_Ball_Appear;
	public int m_UpGrade_Fever_Appear;
	public int m_UpGrade_BombBlock_Appear;
	public int m_UpGrade_Banana_Appear;
	public int m_UpGrade_Pig_Appear;
	
	public bool m_isShowScreenDust;		// 스크린 안에 먼지 연출 체크
	
	public GameObject m_InGamePause_Popup;
	public GameObject m_Top_Menu;
	public GameObject m_BallController;
	public GameObject m_Controller_Device;
	public GameObject m_Block_Die;
	public GameObject m_BallGage;
	
	public GameObject m_InGame_Result;
	public GameObject m_CreateEffectObject;
	
	public Animator m_TopMenuAni;
	
	public InGame_Level m_LevelEffect;
	public int m_Level			=	1;
	public GameObject m_LuckyCoin;
	/// <summary>
	/// The live lucky coin instance; while it exists, LuckyCoinLoop spawns no other.
	/// </summary>
	private GameObject m_LuckyCoinObject;
	
	public GameObject m_MiniGame;
	
	private DataManager m_DataManager;
	private TouchController m_TouchController;
	private Block_Check_Contoller m_Block_Check_Contoller;
	private BlockList_Controller m_BlockList_Controller;
	private InGame_GetFeverGage m_InGame_GetFeverGage;
	
	private UI_SceneChange m_UI_SceneChange;
	private InGame_ItemFrame m_InGame_ItemFrame;
	
	private SoundManager m_SoundManager;
	/// <summary>
	/// Coins collected this session, incremented by each collected lucky coin; LuckyCoinLoop stops
	/// spawning once it reaches 3.
	/// </summary>
	public int m_CurLuckyCoin;
	public bool m_isMiniGame;
	public bool m_isResultAniEnd;
	public int m_UseBallCount;
	
	public GameObject m_Tuto_Beam;
	/// <summary>
	/// Limits the beam tutorial check to the first fever mode in this manager's lifetime.
	/// </summary>
	private bool _isTuto				= false;
	
	void OnDestroy()
	{
		StopAllCoroutines();
		
		m_FeverBG				= null;
		m_FeverEffect			= null;
		m_FeverEffectText		= null;
		m_BeamList.Clear();
		m_BeamList				= null;
		m_BG_Effect				= null;
		m_CurBeam				= null;
		
		m_InGamePause_Popup		= null;
		m_Top_Menu				= null;
		m_BallController		= null;
		m_Controller_Device		= null;
		m_Block_Die             = null;
        m_BallGage              = null;
		
		m_InGame_Result			= null;
		m_CreateEffectObject	= null;
		
		m_TopMenuAni			= null;
		
		m_LevelEffect			= null;
		m_LuckyCoin				= null;
		m_LuckyCoinObject		= null;
		
		m_MiniGame				= null;
		
		m_DataManager			= null;
		m_TouchController		= null;
		m_Block_Check_Contoller	= null;
		m_BlockList_Controller	= null;
		m_InGame_GetFeverGage	= null;
		
		m_UI_SceneChange		= null;
		m_InGame_ItemFrame		= null;
		
		m_SoundManager			= null;
		
		m_Tuto_Beam				= null;
		
		// Clearing the singleton keeps Shared from handing out a destroyed manager after the scene
		// unloads.
		m_Instance				= null;
		
	}
	
    void Awake()
    {
		m_Instance				= this;
		m_Level					= 1;
		
		AndroidButton_Manager.GetInstance().SetSceneState( COMMON.eSceneType.eInGame );
		
		m_DataManager 			= DataManager.Shard;
		m_TouchController 		= TouchController.Shared;
		m_Block_Check_Contoller = Block_Check_Contoller.Shared;
		m_BlockList_Controller 	= BlockList_Controller.Shared;
		m_InGame_GetFeverGage	= InGame_GetFeverGage.Shared;
		
		m_UI_SceneChange		= UI_SceneChange.Shared;
		m_InGame_ItemFrame		= InGame_ItemFrame.Shared;
		
		m_SoundManager			= SoundManager.GetInstance();
		m_SoundManager.Play_InGame_BGM();
		
		string UpGrade_Gem_Appear = m_DataManager.Load_Data("UpGrade_Gem_Appear");
		// A missing key leaves the upgrade at its field value; a stored value that is not an
		// integer makes int.Parse throw and ends Awake before the later steps.
		if(UpGrade_Gem_Appear != null)
		{
			m_UpGrade_Gem_Appear = int.Parse(UpGrade_Gem_Appear);
		}
		
		string UpGrade_Ball_Appear = m_DataManager.Load_Data("UpGrade_Ball_Appear");
		if(UpGrade_Ball_Appear != null)
		{
			m_UpGrade_Ball_Appear = int.Parse(UpGrade_Ball_Appear);
		}
		
		string UpGrade_BombBlock_Appear = m_DataManager.Load_Data("UpGrade_BombBlock_Appear");
		if(UpGrade_BombBlock_Appear != null)
		{
			m_UpGrade_BombBlock_Appear = int.Parse(UpGrade_BombBlock_Appear);
		}

		string UpGrade_Banana_Appear = m_DataManager.Load_Data("UpGrade_Banana_Appear");
		if(UpGrade_Banana_Appear != null)
		{
			m_UpGrade_Banana_Appear = int.Parse(UpGrade_Banana_Appear);
		}

		string UpGrade_Pig_Appear = m_DataManager.Load_Data("UpGrade_Pig_Appear");
		if(UpGrade_Pig_Appear != null)
		{
			m_UpGrade_Pig_Appear = int.Parse(UpGrade_Pig_Appear);
		}
		
		string UpGrade_Fever_Appear = m_DataManager.Load_Data("UpGrade_Fever_Appear");
		if(UpGrade_Fever_Appear != null)
		{
			m_UpGrade_Fever_Appear = int.Parse(UpGrade_Fever_Appear);
		}

		m_LevelEffect.Set_Level( m_Level );

		// The loop runs until StopAllCoroutines in OnDestroy or until the object is destroyed.
		StartCoroutine("LuckyCoinLoop");
	}
	
	/// <summary>
	/// 레벨업
	/// </summary>
	public void LevelUp()
	{
		m_BlockCreateCount++;
		// The level rises every 21 calls because the counter must pass 20. For example, the 21st
		// call makes it 21, raises m_Level from 1 to 2 and resets the counter to 0.
		if(m_BlockCreateCount > 20 )
		{
			m_Level++;
			m_BlockCreateCount = 0;

			m_LevelEffect.Set_Level( m_Level );
		}
		
	}
	
	/// <summary>
	/// 현재 레벨을 가져온다
	/// </summary>
	public int Get_Level()
	{
		return m_Level;
	}
	
	/// <summary>
	/// 피버 모드
	/// </summary>
	public void Set_FeverMode()
	{
		// Each cached reference is fetched again from its shared instance if it is null, so a null
		// cache does not stop fever mode.
		if( m_DataManager == null )
		{
			m_DataManager 			= DataManager.Shard;	
		}
		if( m_TouchController == null )
		{
			m_TouchController 		= TouchController.Shared;	
		}
		if( m_Block_Check_Contoller == null )
		{
			m_Block_Check_Contoller = Block_Check_Contoller.Shared;	
		}
		if( m_InGame_GetFeverGage == null )
		{
			m_InGame_GetFeverGage = InGame_GetFeverGage.Shared;	
		}
		if( m_SoundManager == null )
		{
			m_SoundManager			= SoundManager.GetInstance();	
		}
		
		
		m_isFeverMode			= true;
		// Both flags are set together here and cleared together in Set_EndFeverMode.
		m_isFeverModeReadyTime	= true;
		if(m_FeverBG!=null)
		{
			m_FeverBG.SetActive(true);	
		}
		
		if(m_BG_Effect!=null)
		{
			m_BG_Effect.SetActive(false);
		}
		
		if(m_FeverEffect!=null)
		{
			ParticleSystem.MainModule Loop	= m_FeverEffect.GetComponent<ParticleSystem>().main;
			// Looping keeps the fever particles running until Set_EndFeverStarEffect turns looping
			// off.
			Loop.loop = true;
			
			m_FeverEffect.SetActive(true);	
		}
		
		if(m_FeverEffectText!=null)
		{
			m_FeverEffectText.SetActive(true);
		}
		
		string _SelectBeam		= m_DataManager.Load_Data("Select_Beam");
		// Without a saved Select_Beam, the ball type stays eBall_Beam and index 0 is used;
		// _BeamNum matters only when a value is parsed.
		int _BeamNum			= 1200;
		COMMON.eBallType	_BallType		= COMMON.eBallType.eBall_Beam;
		if(_SelectBeam != null)
		{
			_BeamNum 		= int.Parse(_SelectBeam);
			_BallType 		= (COMMON.eBallType)_BeamNum;
		}
		
		
		// For example, a saved value equal to eBall_Beam plus 2 picks m_BeamList[2]; a value
		// outside the list's range throws here.
		m_CurBeam				= Instantiate( m_BeamList[ ((int)_BallType-(int)COMMON.eBallType.eBall_Beam) ] );
		m_TouchController.Set_Beam( m_CurBeam.transform );
		// Block checking stops for the fever run and restarts in Set_EndFeverMode.
		m_Block_Check_Contoller.Check_Stop();
		m_InGame_GetFeverGage.Set_FeverGage();
		
		m_SoundManager.Play_SE(COMMON.eSE.eSE_Fever);
		m_SoundManager.Play_Fever_BGM();
		
		if(!_isTuto)
		{
			string _BeamCount			= DataManager.Shard.Load_Data("BeamCount");
			// The beam tutorial shows on the first fever, saving 1, and again while the saved
			// count is 5 or less, rising by one each time. That makes six showings in all, after
			// which the count stays at 6.
			if(_BeamCount==null)
			{
				m_Tuto_Beam.SetActive(true);
				DataManager.Shard.Save_Data("BeamCount","1");
			}else{
				int _CurBeamCount		= int.Parse(_BeamCount);
				if( _CurBeamCount <= 5 )
				{
					m_Tuto_Beam.SetActive(true);
					_CurBeamCount++;
					DataManager.Shard.Save_Data("BeamCount",_CurBeamCount.ToString());
				}
			}
			_isTuto				= true;
		}
	}
	
	/// <summary>
	/// 피버 모드인지 체크
	/// </summary>
	public bool Get_FeverMode()
	{
		return m_isFeverMode;
	}
	
	public bool Get_FeverModeReadyTime()
	{
		return m_isFeverModeReadyTime;
	}
	
	/// <summary>
	/// 끝나는 시점 별 생성 연출
	/// </summary>
	public void Set_EndFeverStarEffect()
	{
		// With looping off, the particle system stops emitting after its current cycle instead of
		// cutting off at once.
		ParticleSystem.MainModule Loop	= m_FeverEffect.GetComponent<ParticleSystem>().main;
		Loop.loop = false;
	}
	
	
	/// <summary>
	/// 피버 모드가 끝나는 이펙트가 종료 되면 호출
	/// </summary>
	public void Set_EndFeverMode()
	{
		if( m_TouchController == null )
		{
			m_TouchController 		= TouchController.Shared;	
		}
		if( m_Block_Check_Contoller == null )
		{
			m_Block_Check_Contoller = Block_Check_Contoller.Shared;	
		}
		if( m_BlockList_Controller == null )
		{
			m_BlockList_Controller = BlockList_Controller.Shared;
		}
		
		m_isFeverMode			= false;
		m_isFeverModeReadyTime	= false;
		
		m_FeverBG.SetActive(false);
		m_FeverEffect.SetActive(false);
		m_FeverEffectText.SetActive(false);
		
		m_BG_Effect.SetActive(true);
		Destroy( m_CurBeam );
		
		
		m_Block_Check_Contoller.Check_Start();
		m_TouchController.m_isDrag = false;
		m_BlockList_Controller.m_MoveUp = 0.0f;
		
		// Switches the music back from the fever track started in Set_FeverMode.
		m_SoundManager.Play_InGame_BGM();
	}
	
	/// <summary>
	/// 일시정지 팝업 보기
	/// </summary>
	public void Show_PausePopup()
	{
		// The activeSelf check makes repeated calls do nothing while the popup is already open.
		if(!m_InGamePause_Popup.activeSelf)
		{
			m_InGamePause_Popup.SetActive(true);	
			
			if( m_TouchController==null )
			{
				m_TouchController 	= TouchController.Shared;	
			}
			m_TouchController.Set_PauseOn();
			
			if(m_SoundManager==null)
			{
				m_SoundManager	= SoundManager.GetInstance();	
			}
			m_SoundManager.Set_Pause(true);
			
			// A time scale of 0 also halts scaled-time waits, such as LuckyCoinLoop's
			// WaitForSeconds and Invoke timers, until PausePopup_Continue sets it back to 1.
			Time.timeScale = 0;
		}
	}
	
	/// <summary>
	/// 팝업 계속 하기
	/// </summary>
	public void PausePopup_Continue()
	{
		if( m_TouchController==null )
		{
			m_TouchController 	= TouchController.Shared;	
		}
		
		m_InGamePause_Popup.SetActive( false );
		m_TouchController.Set_PauseOff();
		
		if(m_SoundManager==null)
		{
			m_SoundManager	= SoundManager.GetInstance();	
		}
		m_SoundManager.Set_Pause(false);
		
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// 일시정지 팝업 다시하기
	/// </summary>
	public void Set_Replay()
	{
		if(m_SoundManager==null)
		{
			m_SoundManager	= SoundManager.GetInstance();	
		}
		m_SoundManager.Set_Pause(false);
		
		// Time.timeScale is global and persists across scene loads, so it is restored before
		// leaving; Set_Home and Set_Shop do the same.
		Time.timeScale = 1.0f;
		
		if(m_UI_SceneChange==null)
		{
			m_UI_SceneChange		= UI_SceneChange.Shared;
		}
		
		m_UI_SceneChange.Set_SceneChange(COMMON.eSceneType.eInGame);
	}
	
	/// <summary>
	/// 일시정지 팝업 홈 버튼
	/// </summary>
	public void Set_Home()
	{
		if(m_SoundManager==null)
		{
			m_SoundManager	= SoundManager.GetInstance();	
		}
		m_SoundManager.Set_Pause(false);
		
		Time.timeScale = 1.0f;

		if(m_UI_SceneChange==null)
		{
			m_UI_SceneChange		= UI_SceneChange.Shared;
		}
		
		m_UI_SceneChange.Set_SceneChange(COMMON.eSceneType.eTitle);
	}
	
	/// <summary>
	/// 일시정지 팝업 상점 버튼
	/// </summary>
	public void Set_Shop()
	{
		if(m_SoundManager==null)
		{
			m_SoundManager	= SoundManager.GetInstance();	
		}
		m_SoundManager.Set_Pause(false);
		
		Time.timeScale = 1.0f;
		
		if(m_UI_SceneChange==null)
		{
			m_UI_SceneChange		= UI_SceneChange.Shared;
		}
		
		m_UI_SceneChange.Set_SceneChange(COMMON.eSceneType.eShop);
	}
	
	/// <summary>
	/// 인게임 결과창 보기
	/// </summary>
	public void Show_GameOver()
	{
		m_isGameOver = true;
		m_Top_Menu.SetActive(false);

		// Minigame objects are hidden only if Show_MiniGame ran during this session.
		if( m_isMiniGame )
		{
			m_MiniGame.SetActive(false);
			m_BallController.SetActive(false);
			m_Controller_Device.SetActive(false);
			m_BallGage.SetActive(false);
                
		}
                
		m_InGame_Result.SetActive(true);
	}
	
	/// <summary>
	/// 탑메뉴를 숨긴다.
	/// </summary>
	public void Hide_TopMenu()
	{
		if(m_InGame_ItemFrame==null)
		{
			m_InGame_ItemFrame	= InGame_ItemFrame.Shared;	
		}
		
		m_Controller_Device.SetActive(false);
		m_Block_Die.SetActive(false);
		m_FeverBG.SetActive(false);
		m_FeverEffect.SetActive(false);
		m_FeverEffectText.SetActive(false);
		// m_CurBeam exists only after fever mode has been entered.
		if(m_CurBeam!=null)
		{
			m_CurBeam.SetActive(false);
		}
		m_BG_Effect.SetActive(true);
		
		m_InGame_ItemFrame.gameObject.SetActive(false);
		m_CreateEffectObject.SetActive(false);
		
		m_TopMenuAni.SetTrigger("_isHide");
               
	}

	/// <summary>
	/// 행운의 코인 출력
	/// </summary>
	private IEnumerator LuckyCoinLoop()
	{
		for(;;)
		{
			// The wait runs in scaled time, so pausing also pauses this countdown.
			yield return new WaitForSeconds(5);
			
			// A 50-in-1000 draw gives each five-second tick a 5% chance, so about one tick in 20
			// (roughly every 100 seconds) reaches the spawn checks.
			if(Random.Range(0,1000) < 50)
			{
				if( !m_isGameOver && m_CurLuckyCoin < 3 )
				{
					// Unity's null comparison turns true once the stored coin object is destroyed,
					// which lets a new coin spawn.
					if(m_LuckyCoinObject==null)
					{
						m_LuckyCoinObject = Instantiate( m_LuckyCoin );
					}
				}
			}
		}
	}

	/// <summary>
	/// 미니 게임 바 셋팅
	/// </summary>
	public void Show_MiniGame()
	{
		if( m_TouchController == null )
		{
			m_TouchController = TouchController.Shared;
		}
		if( m_Block_Check_Contoller == null )
		{
			m_Block_Check_Contoller = Block_Check_Contoller.Shared;	
		}
		if( m_InGame_ItemFrame == null )
		{
			m_InGame_ItemFrame = InGame_ItemFrame.Shared;
		}

		m_isMiniGame		= true;
		m_BallController.SetActive(true);
		m_Controller_Device.SetActive(true);
		// Passing null detaches the touch controller from any beam during the minigame.
		m_TouchController.Set_Beam( null );
		m_InGame_ItemFrame.Set_MiniGame_Reset();
		m_Block_Check_Contoller.Check_Stop();
		BallController.Shared.Set_GameOverCheck_Coroutine();
		m_isFeverMode	= false;
		
		m_MiniGame.SetActive(true);
		
	}
	
	/// <summary>
	/// 빔이 존재할 경우 일시정지 체크
	/// </summary>
	public void Set_Beam_Pause(bool _isPause)
	{
		// Does nothing when no beam exists; otherwise it forwards the pause state to the beam's
		// Player_Beam component.
		if(m_CurBeam!=null)
		{
			m_CurBeam.GetComponent<Player_Beam>().Set_Pause( _isPause );
		}
	}
}
