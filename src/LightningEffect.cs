/*
 * Stretches an edge collider between a host point and a target point, each raised 0.04 units in y.
 * Set_Host must come before Set_Target, because the second point is the target's offset from the
 * host. For example, host (1,2) and target (3,5) give a second point of (2,3).
 */
using UnityEngine;

public class LightningEffect : MonoBehaviour
{
	public Transform m_Host;
	public Transform m_Target;
	public EdgeCollider2D m_EdgeCollider2D;
	private Vector2[] m_Points = new Vector2[2];
	
	void OnDestroy()
	{
		m_Host									= null;
		m_Target								= null;
		m_EdgeCollider2D						= null;
		m_Points								= null;
		
	}
	
	public void Set_Host( Vector3 _position )
    {
		m_Host.position 						= new Vector2( _position.x, _position.y+0.04f );
		
		m_Points[0]=new Vector2( 0f, 0f );
		// Reassigning the array is what applies the changed points to the collider.
		m_EdgeCollider2D.points					= m_Points;
	}
	
	public void Set_Target( Vector3 _position )
    {
		m_Target.position 						= new Vector2( _position.x, _position.y+0.04f );
		
		Vector3 _distance						= m_Target.position-m_Host.position;
		m_Points[1]=new Vector2( _distance.x, _distance.y );
		m_EdgeCollider2D.points					= m_Points;
		
	}

}
