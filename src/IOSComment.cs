/*
 * Runs a rate-the-game reward panel driven by the user's comment_flag, read with 0 as the default.
 * At 0 the comment button is active and the labels ask for a rating, and at 1 the claim button is
 * enabled. While the flag is at most 1, the menu hint counts one and the menu entry can show. Both
 * the comment button and GetReward send CmdDoComment. Setup runs directly in Awake, not through
 * Scheduler.Call, and registers a trigger on comment_flag that refreshes labels, buttons and hint;
 * OnDestroy removes it.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

    public class IOSComment : ActivityPanel
    {
        public UILabel title;
        public UILabel label1;
        public UILabel label2;
        public UILabel label3;
        
        public GameObject commentBtn;
        static CButton.Click btd = null;

        void Awake()
        {
            InitImage();
            InitReward();
            UpdateLabel();
            UpdateCommentBtn();

            commentBtn.GetComponentInChildren<UILabel>().text = "立即评价";
            commentBtn.GetComponentInChildren<CButton>().ClickHandler += delegate(GameObject sender)
            {
                Operation.CmdDoComment.Go();
            };

            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(),
                                                 new string[] { "comment_flag" }, new Task(delegate(object para, object[] list)
            {
                UpdateLabel();
                UpdateRewardBtn();
                UpdateHint();
                UpdateCommentBtn();
            }));
        }

        void OnDestroy()
        {
            if (ME.isInGame)
                ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        }

        public override void UpdateHint()
        {
            if (ME.user.dbase.Query("comment_flag", 0) <= 1)
            {
                UpdateMenuHint(1);
            }
            else
            {
                UpdateMenuHint(0);
            }
        }

        void UpdateLabel()
        {
            title.text = "评分送礼";
            label3.text = "[df624d]以下为评分礼包：";
            // Only flag 0 gets the first label pair; every non-zero value, including values above
            // 1, shows the other pair.
            if (ME.user.dbase.Query("comment_flag", 0) == 0)
            {
                label1.text = "[ffc75a]尊敬的魔族，您还没有为游戏进行评分，我们需要您的支持！";
                label2.text = "[ffc75a]只要举手之劳，您就可以免费领取奖励！";
            }
            else
            {
                label1.text = "[ffc75a]尊敬的魔族，感谢您的评分，我们会更加努力！";
                label2.text = "[ffc75a]现在，您可以免费领取奖励！";
            }
        }

        protected override void UpdateRewardBtn()
        {
            if (ME.user.dbase.Query("comment_flag", 0) == 1)
            {
                EnableRewardBtn(true);
            }
            else
            {
                EnableRewardBtn(false);
            }
        }

        void UpdateCommentBtn()
        {
            // Only flag 0 leaves the comment button active; any other value grays it.
            if (ME.user.dbase.Query("comment_flag", 0) == 0)
            {
                GrayCtr.StopGray(commentBtn);
            }
            else
            {
                GrayCtr.StartGray(commentBtn);
            }
        }

        protected override void GetReward()
        {
            Operation.CmdDoComment.Go();
        }

        public override void Init()
        {
            // Also requires ActivityM.commentEnable, so when that is off the entry is hidden
            // whatever the flag.
            if (ActivityM.commentEnable && ME.user.dbase.Query("comment_flag", 0) <= 1)
            {
                menuHint.gameObject.SetActive(true);
            }
            else
            {
                menuHint.gameObject.SetActive(false);
            }
        }

        protected override LPCValue GetRewardData()
        {
            // Builds the reward list locally instead of from a script formula: a one-element array
            // holding a single mapping with type, icon and desc keys.
            LPCValue rewards = LPCValueFactory.CreateArray();
            LPCValue mapping = LPCValueFactory.CreateMapping();
            mapping.AsMapping.Add("type", LPCValueFactory.Create("item"));
            mapping.AsMapping.Add("icon", LPCValueFactory.Create("money"));
            mapping.AsMapping.Add("desc", LPCValueFactory.Create("[ffc75a]金币（属性）\n[d9d9d9]可购买各类物品、收集魂力、强化装备图腾。\n\n【数量】100000"));
            rewards.AsArray.Add(mapping);

            return rewards;
        }
    }
