/*
 * On each enable, tints the sprite one random opaque color and fades the trail from half alpha to
 * transparent.
 */
using UnityEngine;

public class Note_Sub : MonoBehaviour
{
	public SpriteRenderer m_Sprite;
	public TrailRenderer m_TrailRenderer;

	void OnEnable()
	{
		Color c = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), 1);

		m_Sprite.color = c;
		m_TrailRenderer.startColor = new Color(c.r, c.g, c.b, 0.5f);
		m_TrailRenderer.endColor = new Color(c.r, c.g, c.b, 0.0f);
	}
}
