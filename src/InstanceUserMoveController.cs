/*
 * Holds a walking flag that CancelWalk clears; Awake exposes the most recently awakened controller
 * through instance.
 */
using UnityEngine;

/// <summary>
/// 副本中玩家的行走
/// </summary>
public class InstanceUserMoveController : MonoBehaviour
{
    public static InstanceUserMoveController instance;

    public bool walking = false;

    void Awake()
    {
        instance = this;
    }

    public void CancelWalk()
    {
        walking = false;
    }
}
