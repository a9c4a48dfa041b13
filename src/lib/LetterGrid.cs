/*
 * Numbers the letter tiles on Awake, with x in the outer loop and y in the inner, so child i gets
 * (i / height, i % height); with the default 8 by 7 grid, child 9 gets (1,2).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib 
{
	public class LetterGrid : MonoBehaviour 
	{
		public Vector2 gridSize = new Vector2(8,7);
		List<Vector2> tempGrid = new List<Vector2>();

		void Awake()
		{
			SetupGrid(gridSize);
		}

		void SetupGrid(Vector2 gridSize)
		{
			for(int x = 0; x < gridSize.x; x++)
			{
				for(int y = 0; y < gridSize.y; y++)
				{
					tempGrid.Add(new Vector2(x,y));
				}
			}
			
			for(int i = 0; i < tempGrid.Count; i++)
			{
				transform.GetChild(i).GetComponent<LetterPress>().gridPos = tempGrid[i];
			}
		}
		
	}
}
