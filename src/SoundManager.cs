/*
 * Persistent audio singleton. It switches BGM and sound effects on or off through mixer volume
 * parameters, saves those switches with DataManager and plays clips. Start restores the saved
 * switches, which default to on. GetInstance searches the scene when no instance is set yet.
 * Play_SE rotates through a pool of AudioSources so that effects can overlap. Set_Pause pauses or
 * resumes that pool and passes the pause on to InGame_Manager.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundManager : MonoBehaviour {

	//========[ SE ]========//
	public List<AudioClip> m_SE_AudioClipList = new List<AudioClip>(); 
	public List<AudioSource> m_SE_AudioSourceList = new List<AudioSource>(); 

	
	//========[ BGM ]========//
	public UnityEngine.Audio.AudioMixer m_Mixer;
	public UnityEngine.Audio.AudioMixerGroup m_BGMGroup;
	public UnityEngine.Audio.AudioMixerGroup m_EffectGroup;
	public AudioClip m_MainMenuBGM;
	public AudioClip m_InGameBGM;
	public AudioClip m_FeverBGM;
	public AudioSource m_BGM_AudioSource;
	//========[ SE ]========//
	int m_SE_AudioSourceIndex;

	DataManager m_DataManager;


	
	void OnDestroy()
	{
		this.m_Mixer = null;
		this.m_BGMGroup = null;
		this.m_EffectGroup = null;
		this.m_MainMenuBGM = null;
		this.m_InGameBGM = null;
		this.m_BGM_AudioSource = null;
		this.m_SE_AudioClipList.Clear();
		this.m_SE_AudioClipList = null;
		this.m_SE_AudioSourceList.Clear();
		this.m_SE_AudioSourceList = null;
		this.m_DataManager = null;
		instance = null;
	}

	
	#region //========[ Singleton ]========//
	private static SoundManager instance;
	public static SoundManager GetInstance()
	{
		if (!instance)
		{
			// This covers calls made before Start has set the instance. It returns null when no
			// SoundManager is in the scene.
			instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			if (!instance)
			{
				return null;
			}
		}
		return instance;
	}
	
	#endregion
	
	
	//============================================================//
	void Start()
	{
		// Keeps this object, and with it the BGM source, alive across scene loads.
		DontDestroyOnLoad(gameObject);
		instance = this;

		m_DataManager = DataManager.Shard;

		//【BGM】
		string curBGM = m_DataManager.Load_Data("BGM_Sound");
		// A missing key defaults to "True", so sound starts on. BGM_Active then saves that value
		// back.
		if(curBGM == null)
			curBGM = true.ToString();
		bool isBGM = bool.Parse(curBGM);
		this.BGM_Active(isBGM);
		//【効果音】
		string curEffect = m_DataManager.Load_Data("Effect_Sound");
		if(curEffect == null)
			curEffect = true.ToString();
		bool isEffect = bool.Parse(curEffect);
		this.Effect_Active(isEffect);
	}
	

	//================================//
	public void BGM_Active(bool trigger)
	{
		//音量
		this.m_Mixer.SetFloat("BGM_Volume", trigger ? 0f : -80f);
		// On sets the exposed parameter to 0 dB and off sets it to -80 dB. The choice is saved so
		// that the next Start restores it.
		m_DataManager.Save_Data("BGM_Sound", trigger.ToString());
	}
	public void Effect_Active(bool trigger)
	{
		//音量
		this.m_Mixer.SetFloat("Effect_Volume", trigger ? 0f : -80f);
		m_DataManager.Save_Data("Effect_Sound", trigger.ToString());
	}
	public bool IsBGM()
	{
		//音量
		float curVolume = 0f;
		this.m_Mixer.GetFloat("BGM_Volume", out curVolume);
		// Reports on only for exactly 0 dB, the value BGM_Active writes for on.
		return (curVolume == 0f) ? true : false;
	}
	public bool IsEffect()
	{
		//音量
		float curVolume = 0f;
		this.m_Mixer.GetFloat("Effect_Volume", out curVolume);
		return (curVolume == 0f) ? true : false;
	}

	//================================//
	public void Play_MainMenu_BGM()
	{
		//再生しているか確認して再生されていなければ再生する
		if(!this.m_BGM_AudioSource.isPlaying || this.m_BGM_AudioSource.clip != m_MainMenuBGM)
		{
			//流す曲を指定
			this.m_BGM_AudioSource.clip = m_MainMenuBGM;
			//音楽再生
			this.m_BGM_AudioSource.Play();
		}
	}
	/// <summary>
	/// Unlike the main menu track, the in-game and fever tracks always restart from the beginning,
	/// even if they are already playing.
	/// </summary>
	public void Play_InGame_BGM()
	{
		this.m_BGM_AudioSource.clip = m_InGameBGM;
		//音楽再生
		this.m_BGM_AudioSource.Play();
	}
	public void Play_Fever_BGM()
	{
		this.m_BGM_AudioSource.clip = m_FeverBGM;
		//音楽再生
		this.m_BGM_AudioSource.Play();
	}

	//================================//
	public void Play_SE(COMMON.eSE _SE)
	{
		// m_SE_AudioSourceIndex is a round-robin cursor that advances before use. With several
		// sources, the first effect plays on source 1.
		m_SE_AudioSourceIndex += 1;
		// Wraps past the last source. Example with 4 sources: 3 advances to 4, which wraps to 0.
		if(m_SE_AudioSourceList.Count-1 < m_SE_AudioSourceIndex)
			m_SE_AudioSourceIndex = 0;
		
		AudioSource curAudioSource = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
		// A free source takes the clip. If it is busy, the else branch searches onward.
		if (!curAudioSource.isPlaying)
		{
			//流す曲を指定
			curAudioSource.clip = m_SE_AudioClipList[(int)_SE];
			//音楽再生
			curAudioSource.Play();

			// Volume is set after Play. Every effect gets 1 except eSE_BlockBroken, which gets
			// 0.1.
			if(_SE == COMMON.eSE.eSE_Block_1)
				curAudioSource.volume = 1f;
			else if( _SE == COMMON.eSE.eSE_Block_2 ||
			         _SE == COMMON.eSE.eSE_Block_3 ||
			         _SE == COMMON.eSE.eSE_Block_4 ||
			         _SE == COMMON.eSE.eSE_Block_5)
				curAudioSource.volume = 1f;
			else if(_SE == COMMON.eSE.eSE_BallShoot)
				curAudioSource.volume = 1f;
			else if(_SE == COMMON.eSE.eSE_Bomb_1)
				curAudioSource.volume = 1f;
			//トゥルンの音は小さくする
			else if(_SE == COMMON.eSE.eSE_BlockBroken)
				curAudioSource.volume = 0.1f;
			else
				curAudioSource.volume = 1f;
		}
		else
		{
			// Remembers the busy starting slot. The loop goes once around the pool and drops the
			// effect if it reaches that slot again with every source busy.
			int nCnt = m_SE_AudioSourceIndex;
			while (true)
			{
				m_SE_AudioSourceIndex += 1;
				if(m_SE_AudioSourceList.Count-1 < m_SE_AudioSourceIndex)
					m_SE_AudioSourceIndex = 0;

				curAudioSource = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
				if (!curAudioSource.isPlaying)
				{
					//流す曲を指定
					curAudioSource.clip = m_SE_AudioClipList[(int)_SE];
					//音楽再生
					curAudioSource.Play();
					// Same volume rule as the first branch, written as one expression.
					curAudioSource.volume = (_SE == COMMON.eSE.eSE_BlockBroken) ? 0.1f : 1f;
					break;
				}
				else if(m_SE_AudioSourceIndex == nCnt)
				{
					break;
				}
			}
		}
	}

	//================================//
	public void Reset_Sound()
	{
		// Stops every effect source and resets its loop and volume. The BGM source is left alone.
		for(int nCnt = 0; nCnt < m_SE_AudioSourceList.Count; nCnt++)
		{
			AudioSource curAudioSource = m_SE_AudioSourceList[nCnt];
			curAudioSource.Stop();
			curAudioSource.loop = false;
			curAudioSource.volume = 1f;
		}
	}



	//============================================================//
	//============================================================//
	//--------[ ポーズ処理 ]--------//
	//============================================================//
	public void Set_Pause(bool _isPause)
	{
		// Only effect sources pause here, so BGM keeps playing.
		for(int nCnt = 0; nCnt < m_SE_AudioSourceList.Count; nCnt++)
		{
			AudioSource curAudioSource = m_SE_AudioSourceList[nCnt];
			
			if(_isPause)
			{
				//音楽止める
				curAudioSource.Pause();
			}
			else
			{
				//音楽再生
				curAudioSource.UnPause();
			}
		}
		// The beam pause is passed on only while an InGame_Manager instance is registered.
		if(InGame_Manager.Shared != null)
		{
			InGame_Manager.Shared.Set_Beam_Pause(_isPause);
		}
	}
}
