/*
 * Animates the fever-mode beam. Each enable restarts a growth loop that stretches the beam and
 * drives its end target down to a floor, a shake loop that jolts the camera every 0.3 s, and a 10
 * s timer. When the timer fires, BeamEnd swaps the growth for EndLoop, which narrows the beam and
 * ends fever mode through InGame_Manager. Meanwhile, block contacts strike blocks and hide them at
 * zero life, and lucky coins are collected. OnDisable stops everything and restores the start pose
 * and widths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// 페버타임 레이저
public class Player_Beam : MonoBehaviour {
	
	public Transform  m_BeamEndTargetObject;		// 목표 오브젝트( 아래로 내려간다 )
	public LineRenderer m_LineBeam;					// 라인 렌더러
	public LineRenderer m_LineBeamLine;				// 라인 렌더러2
	public AudioSource m_AudioSource;

	private InGame_Manager m_InGame_Manager;				// 메인 UI
	private Effect_Controller m_Effect_Controller;			// 이펙트 컨트롤

	private Camera_Controller m_Camera_Controller;

	private float m_Distance;


	void OnDestroy()
	{
		// 코루틴 종료
		StopAllCoroutines();
		// 딜레이 종료
		CancelInvoke();
		// 모든 할당 해제
		m_BeamEndTargetObject = null;
		m_LineBeam = null;
		m_LineBeamLine = null;
		m_AudioSource = null;
		m_InGame_Manager = null;
		m_Effect_Controller = null;
		m_Camera_Controller = null;
	}

	void OnEnable(){

		if(m_InGame_Manager == null)            // 메인 UI 할당
		{
			m_InGame_Manager = InGame_Manager.Shared;
		}
		if(m_Effect_Controller == null)			// 이펙트 컨트롤 할당
		{
			m_Effect_Controller = Effect_Controller.Shared;
		}
		if(m_Camera_Controller == null)			// 카메라 컨트롤 할당
		{
			m_Camera_Controller = Camera_Controller.Shared;
		}

		// 회전초기화( 혹시 모르니까 )
		this.transform.localEulerAngles = new Vector3(0, 0, 0);
		// Stopping each loop by name before starting it keeps a re-enable from running two copies.
		StopCoroutine("ShakeLoop");
		StopCoroutine("Loop");
		StartCoroutine("Loop");
		StartCoroutine("ShakeLoop");
		// BeamEnd fires 10 s after each enable, and OnDisable cancels it.
		Invoke("BeamEnd", 10f);

	}

	void OnDisable(){

		// 끄면 코루틴 정지
		StopCoroutine("Loop");
		StopCoroutine("ShakeLoop");
		StopCoroutine("EndLoop");
		CancelInvoke("BeamEnd");

		// 주인공 초기화
		this.transform.localPosition = new Vector3(0,1.862f, -2);
		this.transform.localEulerAngles = new Vector3(0, 0, 0);
		// The y scale starts at 0 and Loop adds 0.05 per step, clamping to Vector3.one, so the
		// beam reaches full size after about 20 steps.
		this.transform.localScale  = new Vector3(1,0,1);

		// 두께초기화
		m_LineBeam.startWidth = 5f;
		m_LineBeam.endWidth = 5f;

		// 외곽선도 가능할때만 초기화
		if(m_LineBeamLine != null)
		{
			m_LineBeamLine.startWidth = 5f;
			m_LineBeamLine.endWidth = 5f;
		}

		// 끝단부 초기화
		m_BeamEndTargetObject.localPosition = new Vector3(0, 0, 2);
	}

	// 주인공 레이져 로프
	IEnumerator Loop () {

		// Both loops wait 1 s after the enable before acting.
		yield return new WaitForSeconds(1f);

		while(true){
			yield return new WaitForSeconds(0.01f);

			// 사이즈 조절
			this.transform.localScale += (Vector3.up * 0.05f);
			if(this.transform.localScale.y >= 1f)
			{
				this.transform.localScale = Vector3.one;
			}

			// 좌표 이동
			m_BeamEndTargetObject.localPosition += (Vector3.down * 0.4f);

			// 맵아래까지 도달했으면 정지
			if(m_BeamEndTargetObject.localPosition.y <= -5.4f )
			{
				// The end target drops 0.4 per step and is held at -5.4. Starting from the
				// OnDisable y of 0, it reaches that floor on the 14th step.
				m_BeamEndTargetObject.localPosition = new Vector3(m_BeamEndTargetObject.localPosition.x, -5.4f, m_BeamEndTargetObject.localPosition.z);
			}

		}
	}

	// 큰 흔들림 구현
	IEnumerator ShakeLoop () {

		yield return new WaitForSeconds(1f);
		
		while(true){

			yield return new WaitForSeconds(0.3f);
			if(m_Camera_Controller == null)
			{
				m_Camera_Controller = Camera_Controller.Shared;
			}

			// A damage shake is requested every 0.3 s until BeamEnd or OnDisable stops this loop.
			m_Camera_Controller.SetDamageShake(true);
		}
	}


	// 10초후 소멸함수
	void BeamEnd(){

		// Growth and shake stop first so Loop cannot undo EndLoop's shrinking.
		StopCoroutine("ShakeLoop");

		// Loop 정지 ====================
		StopCoroutine("Loop");		// 증가 정지
		StartCoroutine("EndLoop");
	}

	// 감소 처리
	IEnumerator EndLoop () {
		// Every 0.1 s the x scale drops 0.1 and each width drops 0.5, so from scale 1 and width 5
		// both reach about 0 after 10 steps. Once x is 0 or less, the widths are zeroed and fever
		// mode is ended.
		while(true){

			yield return new WaitForSeconds(0.1f);
			
			// 사이즈 조절
			this.transform.localScale -= new Vector3(1, 0, 0) * 0.1f;
			m_LineBeam.startWidth = m_LineBeam.startWidth - 0.5f;
			m_LineBeam.endWidth = m_LineBeam.endWidth - 0.5f;

			// 외곽선도 가능할때만 갱신
			if(m_LineBeamLine != null)
			{
				m_LineBeamLine.startWidth = m_LineBeamLine.startWidth - 0.5f;
				m_LineBeamLine.endWidth = m_LineBeamLine.endWidth - 0.5f;
			}

			if(this.transform.localScale.x <= 0f){
				this.transform.localScale = new Vector3(0,  1, 1);

				// 두께초기화
				m_LineBeam.startWidth = 0f;
				m_LineBeam.endWidth = 0f;

				// 외곽선도 가능할때만 초기화
				if(m_LineBeamLine != null)
				{
					m_LineBeamLine.startWidth = 0f;
					m_LineBeamLine.endWidth = 0f;
				}


				// 페버모드 종료
				if(m_InGame_Manager == null)
				{
					m_InGame_Manager = InGame_Manager.Shared;
				}

				m_InGame_Manager.Set_EndFeverMode();

			}
		}
	}

	// 블럭에 부딪혔을때
	void OnCollisionEnter2D( Collision2D _target ){
		
		GameObject _target_obj = _target.gameObject;
		
		// 블럭일 경우 파괴
		if( _target_obj.tag.Equals("Block_Normal") == true ){
			Block m_Block = _target_obj.GetComponent<Block>();
			COMMON.eBlockType _blockType = m_Block.Get_BlockType();
			COMMON.eBlockDetailType _blockDetailType = m_Block.Get_BlockDetailType();
			// Blocks are hit with argument 99 on first contact and again on every stay step. The
			// effect shows only when Get_Life returns 0 and the block is hidden.
			if(m_Block.Get_Life(99)==0){

				if(m_Effect_Controller == null)			// 이펙트 컨트롤 할당
				{
					m_Effect_Controller = Effect_Controller.Shared;
				}

				// 이펙트 표시
				m_Effect_Controller.Set_BlockEffect(_blockType, _target.transform.position, _blockDetailType);
				
				_target_obj.SetActive(false);
			}
		}
		else if( _target_obj.tag.Equals("LuckyCoin") == true ){
			
			InGame_LuckyCoin m_InGame_LuckCoin = _target_obj.GetComponent<InGame_LuckyCoin>();
			m_InGame_LuckCoin.Get_LuckyCoin();
		}
	}
	
	// 블럭과 부딪히는동안 처리
	void OnCollisionStay2D( Collision2D _target ){
		
		GameObject _target_obj = _target.gameObject;
		
		// 블럭일 경우 파괴
		if( _target_obj.tag.Equals("Block_Normal") == true ){

			Block m_Block = _target_obj.GetComponent<Block>();
			COMMON.eBlockType _blockType = m_Block.Get_BlockType();
			COMMON.eBlockDetailType _blockDetailType = m_Block.Get_BlockDetailType();
			if(m_Block.Get_Life(99)==0){
				
				if(m_Effect_Controller == null)			// 이펙트 컨트롤 할당
				{
					m_Effect_Controller = Effect_Controller.Shared;
				}

				// 이펙트 표시
				m_Effect_Controller.Set_BlockEffect(_blockType, _target.transform.position, _blockDetailType);
				
				_target_obj.SetActive(false);
			}


		}
		else if( _target_obj.tag.Equals("LuckyCoin") == true ){
			
			InGame_LuckyCoin m_InGame_LuckCoin = _target_obj.GetComponent<InGame_LuckyCoin>();
			m_InGame_LuckCoin.Get_LuckyCoin();
		}

	}

	public void Set_Pause(bool _isPause)
	{
		// Only the beam's AudioSource is paused or resumed here.
		if(_isPause)
		{
			m_AudioSource.Pause();
		}
		else
		{
			m_AudioSource.UnPause();
		}
	}
}
