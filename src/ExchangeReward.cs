/*
 * Runs a redeem-code panel. The claim button is enabled only while the trimmed input is non-empty,
 * and GetReward clears the field and sends the code as a billing card of type 0. rewardBtn opens
 * the OfficialBBS address from local config, through window.open in the web player and
 * Application.OpenURL elsewhere.
 */
using System;
using UnityEngine;

using Logic.LPC;
using Logic;

public class ExchangeReward : ActivityPanel
{
    private const int CARD_TYPE = 0;

    public CButton rewardBtn;
    public UIInput input;

    static CButton.Click bsr = null;

    // Use this for initialization
    void Start()
    {
        Scheduler.Call(delegate()
        {
            rewardBtn.ClickHandler += delegate(GameObject sender)
            {
				string url = LocalConfigM.GetConfigValue("OfficialBBS");
				if (Application.isWebPlayer){
					Application.ExternalEval(string.Format("window.open('{0}')", url));
					}			
                else
                {
                    Application.OpenURL(url);
                }
            };

            InitImage();
            InitReward();
        });
    }
	
	void Update()
	{
		Scheduler.Call(delegate()
        {
			// Re-checked every frame, so the claim button follows typing without an input-change
			// handler.
			if(string.IsNullOrEmpty(input.text.Trim())){
				EnableRewardBtn(false);
			} else {
				EnableRewardBtn(true);
			}
		});
	}

    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_EXCHANGE_CODE_REWARD");
    }

    protected override void GetReward()
    {
        string cardNum = input.text.Trim();

        if (string.IsNullOrEmpty(cardNum))
        {
            MessageM.ShowMessage(L.ExchangeReward_1);
            return;
        }
        
        input.text = string.Empty;
        Operation.CmdInputBillingCard.Go(cardNum,CARD_TYPE);

        NewBie.RecordNewbieOp("GetActivityReward","ExchangeReward");
    }
}
