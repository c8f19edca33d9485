// Placeholder for the activity screen while src/ActivityUI.cs (issue 8) is not in the build: only
// the member the main menu sets. Delete this file when ActivityUI.cs joins the build.
using UnityEngine;

public class ActivityUI : MonoBehaviour
{
    public static string quickSelectMenu;
}
