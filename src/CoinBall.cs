/*
 * Loops a sprite animation while enabled: a coroutine advances through m_SpriteList every 0.02
 * seconds, wrapping to index 0, and mirrors each frame onto the shadow renderer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinBall : MonoBehaviour
{
	public SpriteRenderer		m_Sprite;
	public SpriteRenderer		m_Shadow;

	private int m_index;
	public List<Sprite>			m_SpriteList = new List<Sprite>();

	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine("Loop");
	}

	private IEnumerator Loop()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.02f);
			
			m_index++;
			
			if(m_index >= m_SpriteList.Count)
			{
				m_index = 0;
			}
			
			m_Sprite.sprite = m_SpriteList[m_index];
			m_Shadow.sprite = m_Sprite.sprite;
		}
	}
}
