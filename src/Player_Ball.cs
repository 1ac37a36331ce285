/*
 * Runs one player ball from launch to reuse. ShootBall releases it as a moving physics body. The
 * collision callbacks spend its hit count on blocks and react to walls, coins, black holes,
 * lightning and kill zones. Set_Die, followed by Die half a second later, either destroys the ball
 * or parks it for reuse. While the fever gage reports power-ball mode, OnEnable makes a reused
 * ball a trigger, so OnTriggerEnter2D handles its contacts instead. Mini games take their own
 * branch, which hands out rewards by object name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// 볼
public class Player_Ball : MonoBehaviour
{    
	public GameObject m_TrailObj;										// 트레일
	private TrailRenderer m_TrailRenderer;									
	public COMMON.eBallType m_BallType;									// 볼 종류
	private Collider2D m_Collider;
	private SpriteRenderer m_BallSpriteRenderer;
	public SpriteRenderer m_NumSprite;               					

	/// <summary>
	/// Balls released when a banana-type ball survives a block hit. The list is cleared after that
	/// first release, so it fires only once per ball.
	/// </summary>
	public List<Player_Ball> m_SubBall_List = new List<Player_Ball>();	// 서브볼 리스트

	/// <summary>
	/// True while the ball waits to be shot. ShootBall clears it, and Die, Set_BlockLine_Die and
	/// Set_ItemCreate_Ready set it again.
	/// </summary>
	private bool m_isReady=true;											// 준비단계인지?
	private bool m_isRoot;             									// 루트볼
	/// <summary>
	/// Set before Set_Die when the ball dies by lightning, kill zone, black hole or mini-game
	/// reward. Set_Die skips the bomb blast when it is true. OnEnable clears it for a reused ball.
	/// </summary>
	private bool m_isDie;												// 사망여부
	private Rigidbody2D m_Rigidbody2D; 									// 리지드바디
	/// <summary>
	/// Hits the ball survives. Awake adds half the saved collision upgrade using integer division,
	/// so level 5 gives 4 + 5/2 = 6. A bomb ball is forced to 1.
	/// </summary>
	private int m_Count =4;												// 수명
	private int m_CurCount;												// 현재 수명
	/// <summary>
	/// Guards for power-ball wall bounces. After a trigger bounce off one wall, later triggers on
	/// that same wall are ignored until the other wall is hit or Set_Die clears both flags. This
	/// keeps a lingering overlap from flipping the velocity back.
	/// </summary>
	private bool m_isPowerLeftWall = false;
	private bool m_isPowerRightWall = false;

	/// <summary>
	/// Scale captured in Awake and restored when the ball is pooled, because the black-hole loop
	/// shrinks the transform.
	/// </summary>
	private Vector3 m_LocalScale = Vector3.zero;

	/// <summary>
	/// Child visual created in OnEnable for a power ball. It is destroyed in Set_Die or on a later
	/// enable outside power mode.
	/// </summary>
	private GameObject _powerBallLine;
	private InGame_GetFeverGage m_InGame_GetFeverGage;
	
	private BallController m_BallController;
	
	private Bomb_Controller m_Bomb_Controller;
	
	private Effect_Controller m_Effect_Controller;

	private SoundManager                            m_SoundManager = null;


	void OnDestroy()
	{
		// 코루틴 종료
		StopAllCoroutines();
		// 딜레이 종료
		CancelInvoke();
		// 모든 할당 해제
		m_TrailObj = null;
		m_TrailRenderer = null;
		m_Collider = null;
		m_BallSpriteRenderer = null;
		m_NumSprite = null;
		m_SubBall_List.Clear();
		m_SubBall_List = null;
		m_Rigidbody2D = null;
		_powerBallLine = null;
		m_InGame_GetFeverGage = null;
		m_BallController = null;
		m_Bomb_Controller = null;
		m_Effect_Controller = null;
		m_SoundManager = null;
	}

	// Use this for initialization
	void Awake () {
		// 리지드 바디 할당
		m_Rigidbody2D = this.GetComponent<Rigidbody2D>();
		if(m_TrailObj != null)
		{
			m_TrailRenderer = m_TrailObj.GetComponent<TrailRenderer>();
		}

		m_InGame_GetFeverGage = InGame_GetFeverGage.Shared;
		m_BallController = BallController.Shared;
		m_Bomb_Controller = Bomb_Controller.Shared;
		m_Effect_Controller = Effect_Controller.Shared;
		m_SoundManager = SoundManager.GetInstance();

		// The saved upgrade is parsed as an int, so a non-numeric value throws here. A null result
		// keeps the base count.
		string temp = DataManager.Shard.Load_Data("UpGrade_MaxCollision");
		if(temp != null)
			m_Count += (int.Parse(temp)/2);		// 충돌능력 보너스 적용

		// 폭탄 볼일경우 강제로 1설정
		if(m_BallType == COMMON.eBallType.eBall_Bomb){
			m_Count = 1;
		}

		// m_CurCount starts equal to m_Count and Set_Die resets it to m_Count. The number sprite
		// reads index count minus one.
		m_CurCount = m_Count;

		m_LocalScale = this.transform.localScale;

		m_Collider = this.GetComponent<Collider2D>();

	}

	// Use this for initialization
	void Start () {

		if(m_BallController == null)
		{
			m_BallController = BallController.Shared;
		}

		// 수명표시 갱신
		if(m_NumSprite != null)
		{
			// Index m_Count-1 maps a count of 1 to element 0, so a count of 6 shows m_NumList[5].
			m_NumSprite.sprite = m_BallController.m_NumList[m_Count-1];
		}
	}	

	// 재활용시 갱신될 내용넣기
	void OnEnable(){

		// A reused ball starts alive, so a pooled bomb ball explodes again.
		m_isDie = false;

		if(m_BallController == null)
		{
			m_BallController = BallController.Shared;
		}

		// Every enable starts with a solid collider. Only the power-ball branch below turns it
		// into a trigger.
		m_Collider.isTrigger = false;

		if(m_InGame_GetFeverGage == null)
			m_InGame_GetFeverGage = InGame_GetFeverGage.Shared;

		// In a mini game the power-ball setup is skipped and the ball stays solid.
		if( InGame_Manager.Shared.m_isMiniGame)
			return;

		if( InGame_Manager.Shared.m_isMiniGame == false && m_InGame_GetFeverGage.Get_isOnPowerBall() ) {
			// Only ball types from eBall_Normal through eBall_GoldCoin become power balls. Any
			// older line is replaced so a reused ball never holds two.
			if((int)m_BallType >= (int)(COMMON.eBallType.eBall_Normal) && 
			   (int)m_BallType <= (int)(COMMON.eBallType.eBall_GoldCoin)){

				if(_powerBallLine != null)
				{
					Destroy(_powerBallLine);
				}

				// The line is parented with zero local position and unit local scale, so it
				// follows the ball and sizes with it.
				_powerBallLine = (GameObject)Instantiate(m_BallController.m_PowerBallLine);

				_powerBallLine.transform.SetParent(this.transform);
				_powerBallLine.transform.localPosition = Vector3.zero;
				_powerBallLine.transform.localScale = Vector3.one;

				// As a trigger the ball passes through blocks, and OnTriggerEnter2D handles the
				// hits in place of OnCollisionEnter2D.
				m_Collider.isTrigger = true;

			}
		}
		else {
			// Outside power mode, any line left over from an earlier life is removed.
			if(_powerBallLine != null)
			{
				Destroy(_powerBallLine);
			}
		}


	}

	// 트리거 충돌처리 ( 파워볼일 경우에만 )
	void OnTriggerEnter2D(Collider2D _target){

		// Power-ball contacts damage blocks without spending the ball's hit count. Because a
		// trigger gets no physics response, walls are bounced by mirroring the x velocity by hand.
		if(m_Effect_Controller == null)
		{
			m_Effect_Controller = Effect_Controller.Shared;
		}

		if(m_SoundManager == null)
		{
			m_SoundManager = SoundManager.GetInstance();
		}

		GameObject _target_obj = _target.gameObject;

		if( _target_obj.tag.Equals("Block_Normal") == true ){

			Block m_Block = _target.GetComponent<Block>();
			COMMON.eBlockType _blockType = m_Block.Get_BlockType();
			COMMON.eBlockDetailType _blockDetailType = m_Block.Get_BlockDetailType();
			
			m_Effect_Controller.Set_BlockEffect(_blockType, _target.transform.position, _blockDetailType);

			// The block is hit with argument 99, unlike the 1 used by normal collisions. It is
			// hidden when the returned life is 0.
			if(m_Block.Get_Life(99)==0){
				_target.gameObject.SetActive(false);
			}

		}
		else if( _target_obj.tag.Equals("LuckyCoin") == true ){
			
			InGame_LuckyCoin m_InGame_LuckCoin = _target.GetComponent<InGame_LuckyCoin>();
			m_InGame_LuckCoin.Get_LuckyCoin();
		}
		else if( _target_obj.tag.Equals("Left_Wall") == true )
		{
			if(m_isPowerLeftWall == false)
			{
				// Mirroring x keeps the speed, so a velocity of (-4, -2) becomes (4, -2). The flag
				// pair allows only alternating left and right bounces.
				m_Rigidbody2D.velocity = new Vector2(-m_Rigidbody2D.velocity.x,m_Rigidbody2D.velocity.y);
				m_isPowerLeftWall = true;
				m_isPowerRightWall = false;

				m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
			}
		}
		else if( _target_obj.tag.Equals("Right_Wall") == true )
		{
			if(m_isPowerRightWall == false)
			{
				m_Rigidbody2D.velocity = new Vector2(-m_Rigidbody2D.velocity.x,m_Rigidbody2D.velocity.y);
				m_isPowerLeftWall = false;
				m_isPowerRightWall = true;

				m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
			}
		}
		else if (_target_obj.tag.Equals("BlackHole") == true )
		{
			Set_BlackHole(_target_obj.transform.position);
		}
		else if (_target_obj.tag.Equals("Lightning") == true ){
			// m_isDie is set first so Set_Die skips the bomb blast for a ball killed here.
			m_isDie = true;
			m_Effect_Controller.Set_Ball_Lightning_Effect(this.transform.position);	// 이펙트 표시
			Set_Die();
			// Die runs after 0.5 s. By then Set_Die has already parked the ball off-screen with
			// physics off.
			Invoke("Die", 0.5f);
		}
		else if (_target_obj.tag.Equals("Die") == true ){
			m_isDie= true;
			Set_Die();
			Invoke("Die", 0.5f);
		}
	}

	// 볼에 부딪혔을때
	void OnCollisionEnter2D( Collision2D _target ){
		
		if(m_Effect_Controller == null)
		{
			m_Effect_Controller = Effect_Controller.Shared;
		}

		if(m_BallController == null)
		{
			m_BallController = BallController.Shared;
		}

		if(m_SoundManager == null)
		{
			m_SoundManager = SoundManager.GetInstance();
		}

		GameObject _target_obj = _target.gameObject;		

		// 미니게임일경우는 다른 처리를 수행한다.
		if( InGame_Manager.Shared.m_isMiniGame ){

			// In a mini game the hit count is never spent. Reward objects are matched by
			// GameObject name, hidden, and the ball then dies.
			if(_target_obj.name.Equals("Video")){
				InGame_Manager.Shared.Show_PausePopup();
				AdsManager.GetInstance().Show_UnityAd();
				_target_obj.gameObject.SetActive(false);
				m_isDie= true;
				Set_Die();
				Invoke("Die", 0.5f);
				
			}
			else if(_target_obj.name.Equals("Gem_2")){
				Effect_Gem_Controller m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
				
				// Reward sizes are 10 Set_GetGem calls with argument 2 for Gem_2, 20 calls with 2
				// or 3 for Silver, and 40 calls with 3 for Gold. For Silver, Random.Range with int
				// bounds never returns 4.
				for(int ii=0;ii<10;ii++)
				{
					m_Effect_Gem_Controller.Set_GetGem(2, this.transform.position);
				}
				
				_target_obj.gameObject.SetActive(false);
				m_isDie= true;
				Set_Die();
				Invoke("Die", 0.5f);
				m_SoundManager.Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
				
			}
			else if(_target_obj.name.Equals("Silver")){
				Effect_Gem_Controller m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
				
				for(int ii=0;ii<20;ii++)
				{
					m_Effect_Gem_Controller.Set_GetGem(UnityEngine.Random.Range(2,4), this.transform.position);
				}
				
				_target_obj.gameObject.SetActive(false);
				m_isDie= true;
				Set_Die();
				Invoke("Die", 0.5f);
				m_SoundManager.Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
				
			}
			else if(_target_obj.name.Equals("Gold")){
				Effect_Gem_Controller m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
				
				for(int ii=0;ii<40;ii++)
				{
					m_Effect_Gem_Controller.Set_GetGem(3, this.transform.position);
				}
				
				_target_obj.gameObject.SetActive(false);
				m_isDie= true;
				Set_Die();
				Invoke("Die", 0.5f);
				m_SoundManager.Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
				
			}
			else if( _target_obj.tag.Equals("Left_Wall") == true )
			{
				
				// The sideways impulse applies only while the x velocity is within -10..10, so
				// repeated wall hits stop adding speed once it passes that bound.
				if(m_Rigidbody2D.velocity.x >= -10 && m_Rigidbody2D.velocity.x <= 10){
					m_Rigidbody2D.AddForce(new Vector2(0.3f ,  0.1f), ForceMode2D.Impulse);
				}
				
				m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
			}
			else if( _target_obj.tag.Equals("Right_Wall") == true )
			{
				if(m_Rigidbody2D.velocity.x >= -10 && m_Rigidbody2D.velocity.x <= 10){
					m_Rigidbody2D.AddForce(new Vector2(-0.3f ,  0.1f), ForceMode2D.Impulse);
				}

				m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
			}
			else if (_target_obj.tag.Equals("Die") == true ){
				m_isDie= true;
				Set_Die();
				Invoke("Die", 0.5f);
			}
			else {
				m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
			}
			
			// Every mini-game contact, including death, scales the vertical speed to 80%. The
			// method then returns before the normal rules run.
			m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x,m_Rigidbody2D.velocity.y*0.8f);
			return;

		}

		// -------------------------------------------------------------------------
		
		
		// 블럭일 경우( 수명을 하나씩 감소시킴 )
		if( _target_obj.tag.Equals("Block_Normal") == true ){

			// 블럭 부딪혔음
			m_CurCount--;

			// The block is struck while the decremented count is 0 or more. With 1 hit left, the
			// count drops to 0, the block is still hit, and then the ball dies below.
			if(m_CurCount >= 0){

				Block m_Block = _target_obj.GetComponent<Block>();
				COMMON.eBlockType _blockType = m_Block.Get_BlockType();
				COMMON.eBlockDetailType _blockDetailType = m_Block.Get_BlockDetailType();
				
				m_Effect_Controller.Set_BlockEffect(_blockType, _target.transform.position, _blockDetailType);
				
				if(m_Block.Get_Life(1)==0){
					_target_obj.SetActive(false);
				}
			}

			// Returning here skips the upward push and the damping for a dead ball.
			if(m_CurCount == 0){
					Set_Die();
					Invoke("Die", 0.5f);
					return;
			}
			else{

				// 수명표시 갱신
				if(m_NumSprite != null)
				{
					// Shows the hits remaining, so 3 left uses m_NumList[2].
					m_NumSprite.sprite = m_BallController.m_NumList[m_CurCount-1];
				}

				// 바나나볼일 경우 서브볼을 출력하도록함
				if(m_BallType == COMMON.eBallType.eBall_Banana){

					if(InGame_Manager.Shared.m_isMiniGame == false)
					{
						// Each sub ball is moved under BallController's transform, enabled and
						// shot. Its x velocity is random in -3..3 and its y is this ball's y
						// velocity scaled by 0.8..1.2. Passing true to ShootBall skips the shoot
						// sound.
						for(int ii = 0;ii < m_SubBall_List.Count;ii++)
						{
							// 서브볼 활성화
							m_SubBall_List[ii].transform.parent = m_BallController.transform;
							m_SubBall_List[ii].gameObject.SetActive(true);
							
							Vector2 _velocity = new Vector2(UnityEngine.Random.Range(-3f,3f), m_Rigidbody2D.velocity.y*UnityEngine.Random.Range(0.8f, 1.2f));
							m_SubBall_List[ii].ShootBall(_velocity, true);
						}
					}

					// The object name picks the sound for this banana-type ball. Renaming it to
					// Ball_Banana stops it matching any of these names later, so the sound plays
					// only once.
					if( this.name.Equals("Ball_Banana(Clone)") == true		||
					    this.name.Equals("Ball_Boomerang(Clone)") == true 	||
					    this.name.Equals("Ball_Apple(Clone)") == true 		||
					    this.name.Equals("Ball_Note(Clone)") == true		)
					{
						m_SoundManager.Play_SE(COMMON.eSE.eSE_Banana);
						this.name = "Ball_Banana";
					}
					else if ( this.name.Equals("Ball_Chicken(Clone)") == true )
					{
						m_SoundManager.Play_SE(COMMON.eSE.eSE_Chicken);
						this.name = "Ball_Banana";
					}
					else if( this.name.Equals("Ball_MagicCap(Clone)") == true)
					{
						m_SoundManager.Play_SE(COMMON.eSE.eSE_LevelUP);
						this.name = "Ball_Banana";
					}

					// After clearing, later block hits release no more sub balls.
					m_SubBall_List.Clear();
				}

				// An upward impulse after each surviving block hit lifts the ball off the block.
				// OnCollisionStay2D repeats this push on every contact step.
				m_Rigidbody2D.AddForce(new Vector2(0,1f), ForceMode2D.Impulse);
			}
		}
		else if( _target_obj.tag.Equals("LuckyCoin") == true ){
		
			InGame_LuckyCoin m_InGame_LuckCoin = _target_obj.GetComponent<InGame_LuckyCoin>();
			m_InGame_LuckCoin.Get_LuckyCoin();
		}
		else if( _target_obj.tag.Equals("Left_Wall") == true )
		{

			if(m_Rigidbody2D.velocity.x >= -10 && m_Rigidbody2D.velocity.x <= 10){
				m_Rigidbody2D.AddForce(new Vector2(0.3f ,  0.1f), ForceMode2D.Impulse);
			}
			
			m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
		}
		else if( _target_obj.tag.Equals("Right_Wall") == true )
		{
			if(m_Rigidbody2D.velocity.x >= -10 && m_Rigidbody2D.velocity.x <= 10)
			{
				m_Rigidbody2D.AddForce(new Vector2(-0.3f ,  0.1f), ForceMode2D.Impulse);
			}
			
			m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
		}
		else if (_target_obj.tag.Equals("BlackHole") == true )
		{
			Set_BlackHole(_target_obj.transform.position);
		}
		else if (_target_obj.tag.Equals("Lightning") == true )
		{
			m_isDie = true;
			m_Effect_Controller.Set_Ball_Lightning_Effect(this.transform.position);	// 이펙트 표시
			Set_Die();
			Invoke("Die", 0.5f);
		}
		else if (_target_obj.tag.Equals("Die") == true )
		{
			m_isDie= true;
			Set_Die();
			Invoke("Die", 0.5f);
		}

		// Outside mini games, every contact that gets here scales the vertical speed to 80%.
		m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x,m_Rigidbody2D.velocity.y*0.8f);

	}

	// 볼과 부딪히는동안 처리
	void OnCollisionStay2D( Collision2D _target ){

		GameObject _target_obj = _target.gameObject;		
		
		// 블럭일 경우 위로 밀어줌
		if( _target_obj.tag.Equals("Block_Normal") == true ){
			m_Rigidbody2D.AddForce(new Vector2(0,1f), ForceMode2D.Impulse);
		}
	}



	// 볼 죽음 처리
	public void Set_Die(){

		// Parks the ball without destroying it. It clears the power-ball state and fires a bomb
		// blast unless the ball is already marked dead. It then moves the ball to y -1000,
		// restores the full hit count, and stops physics and the trail. Callers follow it with Die
		// after 0.5 s, or with Set_BlockLine_Die's immediate reset.
		if(m_BallController == null)
		{
			m_BallController = BallController.Shared;
		}

		if(m_SoundManager == null)
		{
			m_SoundManager = SoundManager.GetInstance();
		}


		m_isPowerLeftWall = false;
		m_isPowerRightWall = false;

		if(_powerBallLine != null)
		{
			Destroy(_powerBallLine);
		}

		// 폭탄볼인 경우 폭탄호출
		if( m_isDie == false && m_BallType == COMMON.eBallType.eBall_Bomb ){

			if(m_Bomb_Controller == null)
			{
				m_Bomb_Controller = Bomb_Controller.Shared;
			}

			m_Bomb_Controller.Set_Bomb(COMMON.eBlockType.eBlock_Normal_Big, this.transform.position);

			// These object names pick the blast sound. Each is renamed so its name no longer
			// matches on a later death and the sound does not play again.
			if(this.name.Equals("Ball_Boom_Pig(Clone)") == true){
				m_SoundManager.Play_SE(COMMON.eSE.eSE_Pig);
				this.name = "Ball_Boom";
			}
			else if(this.name.Equals("Ball_Boom_DogSkull(Clone)") == true){
				m_SoundManager.Play_SE(COMMON.eSE.eSE_Dog);
				this.name = "Ball_Boom_DogSkull";
			}
		}

		// 위치 초기화
		this.transform.localPosition = new Vector3(0, -1000, 0f);
		
		// 수명표시 갱신
		m_CurCount = m_Count;
		if(m_NumSprite != null)
		{
			m_NumSprite.sprite = m_BallController.m_NumList[m_CurCount-1];
		}

		// 리지드바디 초기화
		m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
		m_Rigidbody2D.simulated =false;
		m_Rigidbody2D.velocity = Vector2.zero;
		m_Rigidbody2D.angularVelocity = 0f;

		if(m_TrailRenderer != null)
		{
			// A trail time of 0 clears the trail so it does not streak to the parked position.
			// ShootBall sets it back to 0.3.
			m_TrailRenderer.time = 0f;
		}

	}

	// 루트볼 설정하기
	public void Set_RootBall(){
		m_isRoot = true;
	}


	// 볼 파괴
	private void Die(){

		// Item ball types in this enum range are made for each use, so they are destroyed. All
		// other types are reset and deactivated for pooling.
		if((int)m_BallType >= (int)(COMMON.eBallType.eBall_Banana) &&
		   (int)m_BallType <= (int)(COMMON.eBallType.eBall_FootBall)){
			
			Destroy(this.gameObject);
			
		}
		else {
		
			// A pooled ball gets back the scale and sorting that the black-hole effect changed
			// before it is deactivated.
			this.transform.localPosition = Vector3.zero;
			this.transform.localEulerAngles = Vector3.zero;
			this.transform.localScale = m_LocalScale;
			
			if(m_BallSpriteRenderer != null)
			{
				m_BallSpriteRenderer.sortingLayerName = "Default";
				m_BallSpriteRenderer.sortingOrder = 0;
			}
			
			if(m_NumSprite != null)
			{
				m_NumSprite.sortingLayerName = "Default";
				m_NumSprite.sortingOrder = 0;
			}
			
			this.gameObject.SetActive(false);
			m_isReady = true;
		}


	}

	// 볼 발사
	public void ShootBall(Vector2 _power, bool _isSub = false){       

		// A ball with no Rigidbody2D is ignored.
		if(m_Rigidbody2D == null)
		{
			return;
		}

		if(m_SoundManager == null)
		{
			m_SoundManager = SoundManager.GetInstance();
		}

		m_Rigidbody2D.simulated =true;

		if(m_TrailObj != null)
		{
			m_TrailObj.SetActive(true);
		}

		if(m_TrailRenderer != null)
		{
			m_TrailRenderer.time = 0.3f;
		}

		// 리지드바디를 다이나믹 타입으로 변환
		m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;

		// The impulse adds to the body's current velocity, which Set_Die zeroes for reused balls.
		// Spin then follows the resulting x velocity at 800 × -x, so x = 2 gives -1600 degrees per
		// second, which is clockwise.
		m_Rigidbody2D.AddForce(_power, ForceMode2D.Impulse);       

		// 회전주기
		m_Rigidbody2D.angularVelocity = 800 * -m_Rigidbody2D.velocity.x;

		// 준비상태 완료로 변경
		m_isReady = false;


		// Sub balls shot from a banana hit skip the shoot sound.
		if(_isSub == false)
		{
			m_SoundManager.Play_SE(COMMON.eSE.eSE_BallShoot);
		}
	}


	// 현재 준비상태인지?
	public bool Get_isReady(){
		return m_isReady;
	}

	// 아이템 생성 볼의 준비단계 완료임
	public void Set_ItemCreate_Ready(){
		m_isReady = true;
	}

	#region 블랙홀 처리
	
	/// <summary>
	/// Black-hole pull per step. Each step moves the ball 15% of the remaining distance toward the
	/// hole and shrinks its scale by 0.07 on every axis.
	/// </summary>
	private float m_BlackHole_Move_Speed = 0.15f;
	private float m_BlackHole_Scale_Speed = 0.07f;
	private Vector3 m_BlackHolePos=Vector3.zero;
	/// <summary>
	/// Captures the ball. It marks the ball dead so Set_Die skips the bomb blast, stops physics,
	/// raises its sprites to the Effect sorting layer and disables the Animator. It then starts
	/// BlackLoop, which finishes the death.
	/// </summary>
	public void Set_BlackHole(Vector3 _blackHolePos){
		
		m_isDie = true;
		
		if(m_SoundManager == null)
		{
			m_SoundManager = SoundManager.GetInstance();
		}

		// 블랙홀 코루틴 시작
		m_BlackHolePos = _blackHolePos;

		m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
		m_Rigidbody2D.simulated =false;

		// 팅김방지
		if(m_BallSpriteRenderer == null)
		{
			m_BallSpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
		}

		if(m_BallSpriteRenderer != null)
		{
			m_BallSpriteRenderer.sortingLayerName = "Effect";
			m_BallSpriteRenderer.sortingOrder = 1;
		}
		
		if(m_NumSprite != null)
		{
			m_NumSprite.sortingLayerName = "Effect";
			m_NumSprite.sortingOrder = 1;
		}

		Animator _animator = this.gameObject.GetComponent<Animator>();
		if(_animator != null)
		{
			_animator.enabled = false;
		}
		

		m_SoundManager.Play_SE(COMMON.eSE.eSE_BlackHole);
		
		StartCoroutine("BlackLoop");
	}


	// 블랙홀 루프
	IEnumerator BlackLoop () {
		// From scale 1 the loop runs 15 steps: after 14 steps the scale is 0.02, and the 15th step
		// makes it -0.05 and ends the loop. Each step waits at least 0.01 s.
		while(true){
			yield return new WaitForSeconds(0.01f);
			Vector3 _MovePos = this.transform.position - m_BlackHolePos;
			this.transform.position -= (_MovePos * m_BlackHole_Move_Speed);
			this.transform.localScale -= Vector3.one * m_BlackHole_Scale_Speed;

			if(this.transform.localScale.x  < 0){

				// Hands off to the normal death path. Set_Die parks and resets the ball, and Die
				// restores its scale from m_LocalScale after 0.5 s.
				m_BlackHolePos = Vector3.zero;
				Set_Die();
				Invoke("Die", 0.5f);
				break;
			}
			
		}
	}
	#endregion


	#region 전설스테이지 줄길이 체크 볼소멸 처



	/// <summary>
	/// Resets and pools at once, with no 0.5 s delay. Item balls are deactivated here, not
	/// destroyed.
	/// </summary>
	public void Set_BlockLine_Die()
	{
		if (m_Rigidbody2D != null)
		{
			// Set_Die runs with m_isDie as it stands, so a bomb ball removed here still blasts
			// unless it is already marked dead. The lines after it repeat Die's pooling reset.
			Set_Die();

			this.transform.localPosition = Vector3.zero;
			this.transform.localEulerAngles = Vector3.zero;

			this.transform.localScale = m_LocalScale;

			if (m_BallSpriteRenderer != null)
			{
				m_BallSpriteRenderer.sortingLayerName = "Default";
				m_BallSpriteRenderer.sortingOrder = 0;
			}

			if (m_NumSprite != null)
			{
				m_NumSprite.sortingLayerName = "Default";
				m_NumSprite.sortingOrder = 0;
			}

			this.gameObject.SetActive(false);
			m_isReady = true;
		}


	}

	#endregion

}
