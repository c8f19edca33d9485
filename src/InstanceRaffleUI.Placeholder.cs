// Placeholder for the reward-wheel screen while src/InstanceRaffleUI.cs (a later issue) is not in the
// build: only the member the lottery poller reads. Delete this file when InstanceRaffleUI.cs joins
// the build.
using UnityEngine;

public class InstanceRaffleUI : MonoBehaviour
{
    public static InstanceRaffleUI instance;
}
