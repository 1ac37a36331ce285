/*
 * Polls mouse or touch input in a coroutine to aim and shoot balls from BallController's position.
 * A press starts a drag. Holding points the aim line toward the pointer and rotates a beam when
 * one is set. Releasing with no beam set fires a ball if InGame_Gage is ready. Item use, a timed
 * input block, pause and direction reverse are flags that other objects set through the public
 * methods. Reverse mirrors the aim left to right and recolors the line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TouchController : MonoBehaviour
{
	//============================================================//
	//--------[ 変数にstaticをつける意味は？ ]--------//
	//変数にstaticをつけると他のオブジェクトでも参照できるようになる
	static TouchController m_Instance = null;
	//--------[ 読み込み専用 ]--------//
	//読み込み専用
	public static TouchController Shared
	{
		get {
			return m_Instance;
		}
	}

	//============================================================//
	public BallController m_BallController;
	public LineRenderer m_LineRenderer;
	public Transform m_Beam;
	/// <summary>
	/// Cached once in Start, and every angle is measured from it, so later moves of BallController
	/// are not seen.
	/// </summary>
	Vector3 m_BallControllerPos;
	public bool m_isDrag;
	public bool m_isUseItem;
	bool m_isItemTouchStop;
	bool m_isDirectionRevers;
	bool m_isPause;
	//--------[ その他 ]--------//
	InGame_Gage m_InGame_Gage;

	
	void OnDestroy()
	{
		this.StopAllCoroutines();
		this.CancelInvoke();

		this.m_BallController = null;
		this.m_LineRenderer = null;
		this.m_Beam = null;
		this.m_InGame_Gage = null;
		m_Instance = null;
	}
	
	//============================================================//
	void Awake()
	{
		//スクリプトの参照を固定化する
		m_Instance = this;
		
		//その他の初期化
		m_InGame_Gage = InGame_Gage.Shared;
	}
	
	//============================================================//
	void Start()
	{
		m_BallControllerPos = m_BallController.transform.position;
		
		//メインループ処理
		StartCoroutine("Touch_MainLoop");
	}
	
	//============================================================//
	public void Set_Beam(Transform _beam)
	{
		m_Beam = _beam;
	}
	
	//============================================================//
	IEnumerator Touch_MainLoop()
	{        
		//============================//
		//スクリプトを探しに行って見つからないとき
		if(m_InGame_Gage == null)
		{
			//InGame_Gage 型のスクリプトを取得する
			m_InGame_Gage = InGame_Gage.Shared;
		}
		
		
		while (true)
		{
			// Input is checked at most once per wait of at least 0.01 s. While ItemUse_TouchStop's
			// block is on, every input, including a release, is skipped.
			yield return new WaitForSeconds(0.01f);
			
			
			//============================//
			if(!m_isItemTouchStop)
			{
				//============================//
				if (Input.GetMouseButtonDown(0))
				{
					//=================================//
					//アイテム使用中ではない場合
					if(!m_isUseItem
					&& !m_isPause)
					{
						// A drag can begin only with no item in use and no pause. Pausing does not
						// end a drag already under way.
						m_isDrag = true;
					}
				}
				else if (Input.GetMouseButton(0))
				{
					//=================================//
					//アイテム使用中ではない場合
					if(!m_isUseItem && m_isDrag)
					{
						//=================================//
						Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						
						
						// getAngle gives degrees clockwise from straight up: a pointer directly
						// above gives 0, and one directly right gives 90.
						float angle = getAngle(m_BallControllerPos.x, 
											   m_BallControllerPos.y, 
											   mousePosition.x,
											   mousePosition.y);
						
						
						// The line end lies 8 units along the aim. Example at 90 degrees: sin
						// gives 8 and cos gives 0, so the point is (8, 0, 1).
						float radian = 8 * Mathf.Sin(Mathf.Deg2Rad * angle);
						float radian2 = 8 * Mathf.Cos(Mathf.Deg2Rad * angle);
						
						//=================================//
						if(m_isDirectionRevers)
						{
							// Reverse negates only x, mirroring the line left to right.
							m_LineRenderer.SetPosition(1, new Vector3(-radian, radian2, 1));
						}
						else
						{
							m_LineRenderer.SetPosition(1, new Vector3(radian, radian2, 1));
						}

						if(m_Beam != null)
						{
							// Example: aiming straight up (0 degrees) sets the beam's z rotation
							// to 180, and aiming right (90) sets it to 90.
							m_Beam.localEulerAngles = new Vector3(0, 0, 180-angle);
						}
					}
				}
				else if (Input.GetMouseButtonUp(0) && m_Beam == null && !m_isUseItem)
				{
					//ドラッグフラグがたっていた場合
					if(m_isDrag)
					{
						//=================================//
						//InGame_Gage.Shardに登録されているスクリプトからGetしてGetしたスクリプトのメソッドを呼ぶとき
						if(m_InGame_Gage.Get_Ready())
						{
							Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
							
							
							float angle = getAngle(m_BallControllerPos.x, 
												   m_BallControllerPos.y, 
												   mousePosition.x,
												   mousePosition.y);
							
							
							// The shot uses 4.5 across and 3 up, an ellipse rather than the line's
							// circle. At 90 degrees it is (4.5, 0), and straight up it is (0, 3).
							float radian = 4.5f * Mathf.Sin(Mathf.Deg2Rad * angle);
							float radian2 = 3 * Mathf.Cos(Mathf.Deg2Rad * angle);
							
							
							//=================================//
							if(m_isDirectionRevers)
							{
								m_BallController.Shoot_Ball(new Vector2(-radian, radian2));
							}
							else
							{
								m_BallController.Shoot_Ball(new Vector2(radian, radian2));
							}
						}
					}
					// m_isDrag is cleared only in this release branch, whether or not the gauge
					// was ready.
					m_isDrag = false;
				}
			}
		}
	}
	
	//============================================================//
	float getAngle(float x1, float y1, float x2, float y2)
	{
		float angleX = x2- x1;
		float angleY = y2- y1;
		// Passing (x, y) to Atan2, instead of (y, x), measures the angle from the +y axis.
		float angle = Mathf.Atan2(angleX, angleY);
		float angle2 = angle * Mathf.Rad2Deg;
		return angle2;
	}
	
	//============================================================//
	public void Set_UseItem_DragCheck()
	{
		// Cancelling first means repeated calls extend the 0.5 s window instead of ending on the
		// earliest timer.
		this.CancelInvoke("DragCheckEnd");
		m_isUseItem = true;
		
		//Input MouseUpの判定に入れない時対策
		this.Invoke("DragCheckEnd", 0.5f);
		
	}
	void DragCheckEnd()
	{
		m_isUseItem = false;
	}
	//============================================================//
	public void ItemUse_TouchStop()
	{
		this.CancelInvoke("ItemTouchOn");
		m_isItemTouchStop = true;
		// Blocks input for 1.1 s. A new call cancels the old timer and starts the block again.
		this.Invoke("ItemTouchOn", 1.1f);
	}
	
	void ItemTouchOn()
	{
		m_isItemTouchStop = false;
	}
	
	//============================================================//
	public void Set_DirectionRevers(bool _isDirectionRevers)
	{
		m_isDirectionRevers = _isDirectionRevers;

		//=================================//
		if(m_isDirectionRevers)
		{
			// Reverse shows a red line and normal shows a blue one. Each fades to transparent at
			// its end.
			this.m_LineRenderer.startColor = new Color(1f, 0, 0, 1f);
			this.m_LineRenderer.endColor = new Color(1f, 0, 0, 0f);
		}
		else
		{
			this.m_LineRenderer.startColor = new Color(0, 97f/255f, 1f, 1f);
			this.m_LineRenderer.endColor = new Color(0, 160f/255f, 1f, 0f);
		}
	}
	
	//============================================================//
	public void Set_PauseOn()
	{
		m_isPause = true;
	}
	public void Set_PauseOff()
	{
		m_isPause = false;
	}
}
