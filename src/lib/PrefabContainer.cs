/*
 * Holds a list of prefabs and instantiates the first one whose name matches, returning null when
 * none does.
 */
using UnityEngine;
using System.Collections.Generic;

namespace lib {
	[System.Serializable]
	public class PrefabContainer
	{

		public List<GameObject> prefabs =  new List<GameObject>();
		
		public GameObject InstantiatePrefab(string prefabName)
		{
			GameObject newobj = null;
			foreach (GameObject go in prefabs)
			{
				if (go.name == prefabName)
				{

					newobj = GameObject.Instantiate(go);

					break;
				}
			}
			return newobj;


		}
	}
}
