/*
 * Sets the life of any Block_Normal block it hits to m_Life, but only during the first 0.1 seconds
 * after each enable, after which its collider is disabled.
 */
using UnityEngine;

public class Life_9_Effect : MonoBehaviour
{
	public int m_Life		=	9;
	
	void OnDestroy()
	{
		CancelInvoke();
	}

	void OnEnable()
    {
		Invoke("Del", 0.1f );
	}
	
	void Del()
	{
		this.enabled = false;
		gameObject.GetComponent<CircleCollider2D>().enabled = false;
	}

	void OnCollisionEnter2D(Collision2D _target)
    {
		GameObject _targetObject	= _target.gameObject;
		if(_targetObject.tag.Equals("Block_Normal"))
		{
			Block block 	= _targetObject.GetComponent<Block>();
			block.Set_Life( m_Life );
		}
	}
}
