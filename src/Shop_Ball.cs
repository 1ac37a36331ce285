/*
 * Runs a sample ball on a 2D physics body: Show_Ball_Sample puts it at a fixed spot, stops it and
 * flings it up to the left or right, and each collision then nudges it off tagged walls, lifts it
 * from Die and caps its sideways speed.
 */
using UnityEngine;

public class Shop_Ball : MonoBehaviour
{
    public Rigidbody2D m_Ball_Rigidbody2D = null;

    void OnDestroy()
    {
        m_Ball_Rigidbody2D = null;
    }

    public void Show_Ball_Sample()
    {
        this.transform.localPosition = new Vector3(3.688f, 0.97f, -1f);
        m_Ball_Rigidbody2D.angularVelocity = 0f;
        m_Ball_Rigidbody2D.velocity = Vector2.zero;
        // The upper bound is exclusive for ints, so this is 0 or 1, an even split.
        int t_RandomValue = Random.Range(0, 2);
        if (t_RandomValue == 0)
        {
            m_Ball_Rigidbody2D.AddForce(new Vector2(2f, 1f), ForceMode2D.Impulse);
        }
        else
        {
            m_Ball_Rigidbody2D.AddForce(new Vector2(-2f, 1f), ForceMode2D.Impulse);
        }
    }

    void OnCollisionEnter2D(Collision2D _target)
    {
        GameObject t_TargetObject = _target.gameObject;
        if (t_TargetObject.tag.Equals("Left_Wall"))
        {
            m_Ball_Rigidbody2D.AddForce(new Vector2(0.3f, 0.1f), ForceMode2D.Impulse);
        }
        else if (t_TargetObject.tag.Equals("Right_Wall"))
        {
            m_Ball_Rigidbody2D.AddForce(new Vector2(-0.3f, 0.1f), ForceMode2D.Impulse);
        }
        else if (t_TargetObject.tag.Equals("Die"))
        {
            m_Ball_Rigidbody2D.velocity = new Vector2(m_Ball_Rigidbody2D.velocity.x, 2.5f);
        }
        
        // Checked after the tag cases, so wall impulses stay capped: an x of 2.6 becomes 2, and -3
        // becomes -2.
        if (m_Ball_Rigidbody2D.velocity.x > 2f)
        {
            m_Ball_Rigidbody2D.velocity = new Vector2(2f, m_Ball_Rigidbody2D.velocity.y);
        }

        if (m_Ball_Rigidbody2D.velocity.x < -2f)
        {
            m_Ball_Rigidbody2D.velocity = new Vector2(-2f, m_Ball_Rigidbody2D.velocity.y);
        }
    }
}
