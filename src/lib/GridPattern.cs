/*
 * Selects, from a list of letter objects, those whose LetterPress.gridPos lies on the straight row
 * or column running from a start cell to an end cell. ReturnObjects tests every object against
 * four line checks. The check that matches sets the shared reverse flag, which decides whether the
 * collected list is flipped before it is returned. A non-empty result is copied into
 * lastSelection, and a call with no match returns that previous selection instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace lib
{
	public class GridPattern
	{
		bool reverse = false;
		
		/// <summary>
		/// Cleared and refilled on each call and always left in input order; callers get a separate
		/// copy, which may be the reversed one.
		/// </summary>
		public List<GameObject> returnList = new List<GameObject>();
		List<GameObject> lastSelection;

		public GridPattern()
		{
		}

		public List<GameObject> ReturnObjects(List<GameObject> ListOfObjects, Vector2 startPos, Vector2 endPos)
		{
            returnList.Clear();

            for (int i = 0; i < ListOfObjects.Count; i++)
            {
                Vector2 g_pos = ListOfObjects[i].GetComponent<LetterPress>().gridPos;

                // The || stops at the first check that matches. When start equals end, all four
                // checks would match, but only Right runs, leaving reverse false. Example: start
                // (2,1) to end (2,4) collects (2,1) through (2,4) by Right; start (2,4) to end
                // (2,1) collects the same cells by Left and sets reverse.
                if (Right(startPos, endPos, g_pos) || Left(startPos, endPos, g_pos) || Top(startPos, endPos, g_pos) || Bottom(startPos, endPos, g_pos))
                {
                    returnList.Add(ListOfObjects[i]);
                }
            }

            var tempReturnList = new List<GameObject>();
            tempReturnList.AddRange(returnList);

            // reverse keeps the value set by the last matching check, so a descending line comes
            // back flipped. If the input is in ascending grid order, the result then runs from
            // start to end.
            if (reverse)
            {
                tempReturnList.Reverse();
            }

            if (tempReturnList.Count > 0)
            {
                lastSelection = new List<GameObject>();
                lastSelection.AddRange(tempReturnList);

                return tempReturnList;
            }

            // lastSelection is null until some call has matched, so a first call with no match
            // returns null.
            return lastSelection;
		}

		bool Right(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			// Same column as start, with y rising from start.y to end.y; when end.y is below
			// start.y nothing matches here.
			if(endPos.x == startPos.x)
			{
                if (letterPos.x == startPos.x)
                {
                    if (letterPos.y >= startPos.y && letterPos.y <= endPos.y)
                    {
                        reverse = false;
                        return true;
                    }
                }
			}

			return false;
		}

		bool Left(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			if(endPos.x == startPos.x)
			{
                if (letterPos.x == startPos.x)
                {
                    if (letterPos.y <= startPos.y && letterPos.y >= endPos.y)
                    {
                        reverse = true;
                        return true;
                    }
                }
			}

			return false;
		}

		bool Top(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			// Top and Bottom are the row counterparts: Top takes x from start.x down to end.x and
			// flips, and Bottom takes x upward without flipping.
			if(endPos.y == startPos.y)
			{
                if (letterPos.y == startPos.y)
                {
                    if (letterPos.x <= startPos.x && letterPos.x >= endPos.x)
                    {
                        reverse = true;
                        return true;
                    }
                }
			}
			return false;
		}

		bool Bottom(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			if(endPos.y == startPos.y)
			{
                if (letterPos.y == startPos.y)
                {
                    if (letterPos.x >= startPos.x && letterPos.x <= endPos.x)
                    {
                        reverse = false;
                        return true;
                    }
                }
			}
			return false;
		}

		bool BottomRight(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			// The two equal-offset tests put the letter on a 45-degree diagonal through start and
			// one through end; the range checks below keep it inside the box between them.
			if(Mathf.Abs(letterPos.y-startPos.y) == Mathf.Abs(letterPos.x - startPos.x))
			{
				if(Mathf.Abs(letterPos.y - endPos.y) == Mathf.Abs(letterPos.x - endPos.x))
				{
                    if(letterPos.y <= endPos.y && letterPos.y >= startPos.y)
                    {
                        if (letterPos.x <= endPos.x && letterPos.x >= startPos.x)
                        {
                            reverse = false;
                            return true;
                        }
                    }
				}
			}

			return false;
		}

		bool BottomLeft(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			if(Mathf.Abs(letterPos.y-startPos.y) == Mathf.Abs(letterPos.x - startPos.x))
			{
				if(Mathf.Abs(letterPos.y - endPos.y) == Mathf.Abs(letterPos.x - endPos.x))
				{
                    if(letterPos.y >= endPos.y && letterPos.y <= startPos.y)
                    {
                        if(letterPos.x <= endPos.x && letterPos.x >= startPos.x)
                        {
                            reverse = false;
                            return true;
                        }
                    }
				}
			}

			return false;
		}

		bool TopRight(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			if(Mathf.Abs(letterPos.y-startPos.y) == Mathf.Abs(letterPos.x - startPos.x))
			{
				if(Mathf.Abs(letterPos.y - endPos.y) == Mathf.Abs(letterPos.x - endPos.x))
				{
                    if(letterPos.y <= endPos.y && letterPos.y >= startPos.y)
                    {
                        if(letterPos.x >= endPos.x && letterPos.x <= startPos.x)
                        {
                            reverse = true;
                            return true;
                        }
                    }
				}
			}

			return false;
		}

		bool TopLeft(Vector2 startPos, Vector2 endPos, Vector2 letterPos)
		{
			if(Mathf.Abs(letterPos.y-startPos.y) == Mathf.Abs(letterPos.x - startPos.x))
			{
				if(Mathf.Abs(letterPos.y - endPos.y) == Mathf.Abs(letterPos.x - endPos.x))
				{
                    if(letterPos.y >= endPos.y && letterPos.y <= startPos.y)
                    {
                        if (letterPos.x >= endPos.x && letterPos.x <= startPos.x)
                        {
                            reverse = true;
                            return true;
                        }
                    }
				}
			}

			return false;
		}
	}
}
