/*
 * Spawns a collectible coin at a random height that animates to the left or the right. When
 * collected, it plays its pickup effect and raises the in-game lucky coin count, which a spawned
 * counter object then shows. One second later it removes its parent.
 */
using UnityEngine;

public class InGame_LuckyCoin : MonoBehaviour
{
	public GameObject m_StarEffect;
	public Animator m_Animator;
	public GameObject m_GetEffect;
	public GameObject m_GetLuckCoin;
	public Collider2D m_collider;
	
	void OnDestroy()
	{
		CancelInvoke();
		
		m_StarEffect		= null;
		m_Animator			= null;
		m_GetEffect			= null;
		m_GetLuckCoin		= null;
		m_collider			= null;
		
	}
	
    void Start()
    {
		// Moves the parent, not this object, to a random height between -1.5 and 0, with z at -10.
		transform.parent.transform.localPosition = new Vector3(0, Random.Range(-1.5f,0), -10);
		if(Random.Range(0,2)==0)
		{
			m_Animator.SetTrigger("_isLeft");
		}
		else
		{
			m_Animator.SetTrigger("_isRight");	
		}
		
	}
	public void Show_StarEffect()
    {
		m_StarEffect.SetActive(true);
	}

	public void Hide_StarEffect()
    {
		m_StarEffect.SetActive(false);
	}
	
	public void Del_Object()
	{
		Destroy(transform.parent.gameObject);
	}
	
	public void Get_LuckyCoin()
    {
		m_GetEffect.SetActive(true);
		m_GetEffect.transform.localPosition = transform.localPosition;
		m_Animator.enabled = false;
		// Scaling to zero hides the coin while the object stays alive until the delayed Del_Object
		// call.
		transform.localScale = Vector3.zero;
		
		GameObject GetLuckCoin = Instantiate( m_GetLuckCoin );
		GetLuckCoin.transform.position = m_GetEffect.transform.position;
		
		InGame_Manager.Shared.m_CurLuckyCoin++;
		GetLuckCoin.GetComponent<Get_LuckyCoin>().Get_LuckyCoinCount( InGame_Manager.Shared.m_CurLuckyCoin );
		
		// Disabling the collider blocks a second pickup during the one-second wait before the
		// parent is destroyed.
		m_collider.enabled = false;
		Hide_StarEffect();
		
		SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_MiniGameCoin);
		Invoke("Del_Object",1);
	}

}
