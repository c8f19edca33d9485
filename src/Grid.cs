/*
 * children builds a new list of the direct child transforms in hierarchy order on each access;
 * grandchildren are excluded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排列格子的网格，children 为依次排列的格子
/// </summary>
public class Grid : UIGrid
{
    public List<Transform> children
    {
        get
        {
            List<Transform> list = new List<Transform>();
            foreach (Transform t in transform)
            {
                list.Add(t);
            }
            return list;
        }
    }
}
