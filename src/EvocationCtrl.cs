/*
 * Shows either the old or the new evocation UI when the scene starts, depending on the evocation
 * mode option.
 */
using UnityEngine;

using Logic;

public class EvocationCtrl : MonoBehaviour {

    public static EvocationCtrl instance;
    public GameObject newUI;
    public GameObject oldUI;

    private void Start()
    {
        instance = this;

        // Mode 0 also requests evocation info before the old UI is shown.
        if (Logic.OptionM.evocationMode == 0)
        {
            Logic.Operation.CmdRequestEvocationInfo.Go();
            oldUI.SetActive(true);
        }
        else
        {
            newUI.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
