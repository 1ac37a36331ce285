/*
 * Prepares the minigame screen by switching the gauge to minigame mode and shuffling four gems
 * into four fixed slots, one gem per slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniGame_Controller : MonoBehaviour
{
	public InGame_Gage m_InGame_Gage;
	
	public Transform m_Gem_1;
	public Transform m_Gem_2;
	public Transform m_Gem_Silver;
	public Transform m_Gem_Gold;
	
	void OnDestroy()
	{
		m_InGame_Gage		= null;
		m_Gem_1				= null;
		m_Gem_2				= null;
		m_Gem_Silver		= null;
		m_Gem_Gold			= null;
	}
	
	void Start()
    {
		m_InGame_Gage.Set_MiniGame();
		
		List<Vector3> _position 	= new List<Vector3>();
		_position.Add( new Vector3( -1.020f, -1.78f, 10) );	// 1
		_position.Add( new Vector3( -0.355f, -1.78f, 10) );	// 2
		_position.Add( new Vector3(  0.327f, -1.78f, 10) );	// 3
		_position.Add( new Vector3( 0.980f, -1.78f, 10) );	// 4
		
		List<int> _Rand 		= new List<int>();
		_Rand.Add(0);
		_Rand.Add(1);
		_Rand.Add(2);
		_Rand.Add(3);
		
		// Each pass picks a random remaining slot and removes it, so every gem gets a distinct
		// slot. For example, drawing index 2 from [0,1,2,3] gives slot 2 and leaves [0,1,3], and
		// the last gem takes the only slot left.
		for(int i=0;i<4;i++)
		{
			int _Rand_1st 		= Random.Range(0,_Rand.Count);
			int _Rand_2nd		= _Rand[_Rand_1st];
			
			if(i==0)		m_Gem_1.localPosition 		= _position[ _Rand_2nd ];
			else if(i==1)	m_Gem_2.localPosition 		= _position[ _Rand_2nd ];
			else if(i==2)	m_Gem_Silver.localPosition	= _position[ _Rand_2nd ];
			else if(i==3)	m_Gem_Gold.localPosition	= _position[ _Rand_2nd ];
			
			_Rand.RemoveAt(_Rand_1st);
		}
		
	}
	
	public void Show_Sound()
	{
		SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_MiniGameBlockShow);
	}
}
