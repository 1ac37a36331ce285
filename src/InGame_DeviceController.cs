/*
 * Spawns the device prefab chosen by the saved "Select_Device" index from m_DeviceObjectList and
 * parents it under this object in Start. The prefab keeps its own local position.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGame_DeviceController : MonoBehaviour
{
	public List<GameObject> m_DeviceObjectList = new List<GameObject>(); 
	//============================================================//
	void OnDestroy()
	{
		this.m_DeviceObjectList.Clear();
		this.m_DeviceObjectList = null;
	}
	//============================================================//
	void Start ()
	{
		int curDevice = 0;
		// With no saved value, index 0 is used. A saved index outside the list makes the list
		// indexer throw.
		string curDeviceTemp = DataManager.Shard.Load_Data("Select_Device");
		if(curDeviceTemp != null)
			curDevice = int.Parse(curDeviceTemp);

		GameObject state = GameObject.Instantiate(m_DeviceObjectList[curDevice]);
		
		//座標を代入して、親子付け
		Vector3 pos = state.transform.localPosition;
		// Setting parent adjusts localPosition to keep the world position, so the prefab's local
		// position is read first and written back after.
		state.transform.parent = this.transform;
		state.transform.localPosition = pos;
	}
}
