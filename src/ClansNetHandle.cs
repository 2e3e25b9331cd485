/*
 * Routes server clan messages into the cached clan models and the UI. OnRegister attaches one
 * handler per response type and OnUnRegister detaches the same set; C# removes a delegate that
 * matches by target and method, so the fresh instances there still unhook. Most handlers split on
 * whether the message's uid is the local player. For the player they update ClansInfoModel
 * directly or change scene; for anyone else they light a red point and call SendClansDetailReq.
 * That request's reply lands in OnRecvClanDetail, which replaces detailInfo and fires
 * ClansDetailRsp so open views redraw.
 */
using DortaLix;
using UnityEngine;

public class ClansNetHandle : NetInterface
{
    /// <summary>
    /// Error codes the server returns in ClansModifyInfoRsp.code; here they only name the failure
    /// in the message box.
    /// </summary>
    enum MessageErrorCode
    {
        NameLengthError = 1,
        ShortNameLengthError = 2,
        ExsitError = 3,
        NoticeLengthError = 4,
        ErrorClanType = 5,
        SensitiveWordsError = 6,
        ShortNameSensitiveWordsError = 7,
    }

    string[] positionNames;

    public void OnRegister()
    {
        Message.Proto.delegate_ClansCreateRsp += new Message.Proto.Delegate_ClansCreateRsp(OnRecvClanCreate);
        Message.Proto.delegate_ClansSearchRsp += new Message.Proto.Delegate_ClansSearchRsp(OnRecvClanSearchRsp);
        Message.Proto.delegate_ClansApplyJoinReqRsp += new Message.Proto.Delegate_ClansApplyJoinReqRsp(OnRecvApplyJoin);
        Message.Proto.delegate_PlayerClanBaseInfoRsp += new Message.Proto.Delegate_PlayerClanBaseInfoRsp(OnRecvClanBaseInfo);
        Message.Proto.delegate_ClansDetailRsp += new Message.Proto.Delegate_ClansDetailRsp(OnRecvClanDetail);
        Message.Proto.delegate_ClansModifyInfoRsp += new Message.Proto.Delegate_ClansModifyInfoRsp(OnRecvModifyInfoRsp);
        Message.Proto.delegate_ClansBuyUpperLimitRsp += new Message.Proto.Delegate_ClansBuyUpperLimitRsp(OnRecvBuyUpperRsp);
        Message.Proto.delegate_ClansRemoveMemberRsp += new Message.Proto.Delegate_ClansRemoveMemberRsp(OnClansRemoveMember);
        Message.Proto.delegate_ClansModifyPosReqRsp += new Message.Proto.Delegate_ClansModifyPosReqRsp(OnChangePosition);
        Message.Proto.delegate_ClansAgreeJoinRsp += new Message.Proto.Delegate_ClansAgreeJoinRsp(OnAgreeJoinRsp);
        Message.Proto.delegate_ClansRefuseJoinReqRsp += new Message.Proto.Delegate_ClansRefuseJoinReqRsp(OnRefuseJoinRsp);
        Message.Proto.delegate_ClansQuitRsp += new Message.Proto.Delegate_ClansQuitRsp(OnQuitRsp);
        Message.Proto.delegate_ClansModifyHeadReqRsp += new Message.Proto.Delegate_ClansModifyHeadReqRsp(OnModifyHeadRsp);
        Message.Proto.delegate_ClansBuyHeadRsp += new Message.Proto.Delegate_ClansBuyHeadRsp(OnBuyHeadRsp);
        Message.Proto.delegate_ClansGetRewardRsp += new Message.Proto.Delegate_ClansGetRewardRsp(OnGetReward);
    }

    private void OnGetReward(Message.ClansGetRewardRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            // The server's reward value replaces the local one, so CurrentGetRewardCount reads the
            // new count by the time the event fires.
            DataProxy.Get<DataWrapper.Player>().baseInfo.clanReward = p.reward;
            Singleton<EventManager>.Instance.FireEvent(GameEventType.ClansGetReward);
        }
    }

    private void OnBuyHeadRsp(Message.ClansBuyHeadRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            // The local purchase is applied in place so HaveHead sees the new head without a
            // detail refetch; other players' purchases instead trigger a full refetch.
            DataProxy.Get<ClansInfoModel>().detailInfo.heads.Add((int)p.head);
            Singleton<EventManager>.Instance.FireEvent(GameEventType.ClansBuyHeadRsp);
        }
        else
        {
            RedPointManager.Trigger(RedPointModule.clan_buyhead, true);
            UIMessageBox.ShowTip(string.Format(Common.Localized("{0}购买了头像"), p.uid));
            SendClansDetailReq();
        }
    }

    private void OnModifyHeadRsp(Message.ClansModifyHeadReqRsp p)
    {
        RedPointManager.Trigger(RedPointModule.clan_setting, true);
        // The head is written to both cached copies so they agree before ClansModifyHeadRsp fires.
        DataProxy.Get<ClansInfoModel>().baseInfo.head = p.head;
        DataProxy.Get<ClansInfoModel>().detailInfo.head = p.head;
        Singleton<EventManager>.Instance.FireEvent(GameEventType.ClansModifyHeadRsp);
    }

    void SendClansDetailReq()
    {
        var clanModel = DataProxy.Get<ClansInfoModel>();
        // Without a clan ID there is nothing to request, so this does nothing; OnRecvClanDetail
        // hides the loading indicator shown here.
        if (clanModel.exsit)
        {
            Common.ShowLoading(10);
            Message.ClansDetailReq req = new Message.ClansDetailReq();
            int clansID = DataProxy.Get<ClansInfoModel>().baseInfo.clanID;
            req.id = clansID;
            Common.SendNewProto(req);
        }
    }

    void OnQuitRsp(Message.ClansQuitRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            SystemLoader.LoadScenerio(EScenario.main);
            // Clearing the clan ID makes exsit false, so later SendClansDetailReq calls do
            // nothing, and a null detail makes the model's null-checked queries fall back to their
            // defaults.
            DataProxy.Get<ClansInfoModel>().baseInfo.clanID = 0;
            DataProxy.Get<ClansInfoModel>().detailInfo = null;
        }
        else
        {
            // Another member quit, so the members red point is lit and the cached detail is
            // refetched to drop them.
            RedPointManager.Trigger(RedPointModule.clan_member, true);
            SendClansDetailReq();
        }
    }

    void OnRefuseJoinRsp(Message.ClansRefuseJoinReqRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            UIMessageBox.ShowTip(string.Format(Common.Localized("你的申请被{0}拒绝"), p.clanName));
        }
        else
        {
            ClansInfoModel model = DataProxy.Get<ClansInfoModel>();
            if (model.exsit)
            {
                // Someone else's application was refused, so it is dropped from the cached list
                // locally and ClansDetailRsp is fired so views redraw without a server round trip.
                model.RemoveApply((int)p.uid);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.ClansDetailRsp);
            }
        }
    }

    void OnAgreeJoinRsp(Message.ClansAgreeJoinRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            RedPointManager.Trigger(RedPointModule.clan_detail, true);
        }
        else
        {
            RedPointManager.Trigger(RedPointModule.clan_member, true);
            SendClansDetailReq();
        }
    }

    void OnChangePosition(Message.ClansModifyPosReqRsp p)
    {
        if (null == positionNames)
            positionNames = new string[]
            {
                Common.Localized("军士长"),
                Common.Localized("中士"),
                Common.Localized("下士"),
                Common.Localized("列兵"),
            };

        if (p.uid == SysEnv.userID)
        {
            // Any position change, the player's own or another member's, is handled by marking
            // members and refetching the detail.
            RedPointManager.Trigger(RedPointModule.clan_member, true);
            SendClansDetailReq();
        }
        else
        {
            RedPointManager.Trigger(RedPointModule.clan_member, true);
            SendClansDetailReq();
        }
    }

    void OnClansRemoveMember(Message.ClansRemoveMemberRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            UIMessageBox.ShowTip(Common.Localized("你被移除军团"));
            // Only the detail is dropped here; baseInfo keeps its clan ID until a new
            // PlayerClanBaseInfoRsp replaces it.
            DataProxy.Get<ClansInfoModel>().detailInfo = null;

            // Only the clan detail and settings scenes are left; any other current scene stays
            // loaded.
            if (SystemLoader.currentScenario == EScenario.clansDetail ||
                SystemLoader.currentScenario == EScenario.clansSettings)
            {
                SystemLoader.LoadScenerio(EScenario.main);
            }
        }
        else
        {
            RedPointManager.Trigger(RedPointModule.clan_member, true);
            SendClansDetailReq();
        }
    }

    void OnRecvBuyUpperRsp(Message.ClansBuyUpperLimitRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            RedPointManager.Trigger(RedPointModule.clan_detail, true);
            RedPointManager.Trigger(RedPointModule.clan_setting, true);
            SendClansDetailReq();
        }
        else
        {
            RedPointManager.Trigger(RedPointModule.clan_detail, true);
            RedPointManager.Trigger(RedPointModule.clan_setting, true);
            SendClansDetailReq();
        }
    }

    void OnRecvModifyInfoRsp(Message.ClansModifyInfoRsp p)
    {
        // Zero is success, after which the detail is refetched whoever made the change.
        if (p.code == 0)
        {
            RedPointManager.Trigger(RedPointModule.clan_detail, true);
            RedPointManager.Trigger(RedPointModule.clan_setting, true);
            if (p.uid == SysEnv.userID)
            {
                SendClansDetailReq();
            }
            else
            {
                SendClansDetailReq();
            }
        }
        else
        {
            // Casting to MessageErrorCode prints the member name, e.g. code 3 shows modify error
            // ExsitError; a code outside the enum prints as its number.
            UIMessageBox.Show("modify error " + (MessageErrorCode)p.code, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
    }

    void OnRecvClanDetail(Message.ClansDetailRsp p)
    {
        // The response object itself becomes the cached detail, replacing any previous one, and
        // the loading indicator shown by SendClansDetailReq is hidden.
        DataProxy.Get<ClansInfoModel>().detailInfo = p;
        Common.HideLoading();

        Singleton<EventManager>.Instance.FireEvent(GameEventType.ClansDetailRsp);
        var model = DataProxy.Get<ClansInfoModel>();
        // The apply red point lights only when the player appears among the returned members and
        // at least one application is pending.
        if (model.self != null)
        {
            if (p.applys.Count > 0)
            {
                RedPointManager.Trigger(RedPointModule.clan_apply, true);
            }
        }
    }

    void OnRecvClanBaseInfo(Message.PlayerClanBaseInfoRsp p)
    {
        if (p.uid == SysEnv.userID)
        {
            // Responses about the local player replace baseInfo; those about anyone else go to
            // otherInfo with a separate event.
            DataProxy.Get<ClansInfoModel>().baseInfo = p;

            // A zero clan ID means the player is no longer in a clan, so the clan detail and
            // settings scenes are exited.
            if (p.clanID == 0)
            {
                if (SystemLoader.currentScenario == EScenario.clansDetail ||
                    SystemLoader.currentScenario == EScenario.clansSettings)
                {
                    SystemLoader.LoadScenerio(EScenario.main);
                }
            }

            Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerClanBaseInfo);
        }
        else
        {
            DataProxy.Get<ClansInfoModel>().otherInfo = p;
            Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerClanBaseOtherInfo);
        }
    }

    void OnRecvApplyJoin(Message.ClansApplyJoinReqRsp p)
    {
        // The apply-join reply is only logged; no model or view changes on it.
        Debug.Log(p.id);
    }

    void OnRecvClanCreate(Message.ClansCreateRsp p)
    {
        // The creation result code is passed along with the event for listeners to inspect.
        Singleton<EventManager>.Instance.FireEvent(GameEventType.ClansCreateRsp, p.code);
    }

    public void OnUnRegister()
    {
        // Must mirror OnRegister one for one; a handler left attached keeps firing after this
        // object is unregistered.
        Message.Proto.delegate_ClansCreateRsp -= new Message.Proto.Delegate_ClansCreateRsp(OnRecvClanCreate);
        Message.Proto.delegate_ClansSearchRsp -= new Message.Proto.Delegate_ClansSearchRsp(OnRecvClanSearchRsp);
        Message.Proto.delegate_ClansApplyJoinReqRsp -= new Message.Proto.Delegate_ClansApplyJoinReqRsp(OnRecvApplyJoin);
        Message.Proto.delegate_PlayerClanBaseInfoRsp -= new Message.Proto.Delegate_PlayerClanBaseInfoRsp(OnRecvClanBaseInfo);
        Message.Proto.delegate_ClansDetailRsp -= new Message.Proto.Delegate_ClansDetailRsp(OnRecvClanDetail);
        Message.Proto.delegate_ClansModifyInfoRsp -= new Message.Proto.Delegate_ClansModifyInfoRsp(OnRecvModifyInfoRsp);
        Message.Proto.delegate_ClansBuyUpperLimitRsp -= new Message.Proto.Delegate_ClansBuyUpperLimitRsp(OnRecvBuyUpperRsp);
        Message.Proto.delegate_ClansRemoveMemberRsp -= new Message.Proto.Delegate_ClansRemoveMemberRsp(OnClansRemoveMember);
        Message.Proto.delegate_ClansModifyPosReqRsp -= new Message.Proto.Delegate_ClansModifyPosReqRsp(OnChangePosition);
        Message.Proto.delegate_ClansAgreeJoinRsp -= new Message.Proto.Delegate_ClansAgreeJoinRsp(OnAgreeJoinRsp);
        Message.Proto.delegate_ClansRefuseJoinReqRsp -= new Message.Proto.Delegate_ClansRefuseJoinReqRsp(OnRefuseJoinRsp);
        Message.Proto.delegate_ClansQuitRsp -= new Message.Proto.Delegate_ClansQuitRsp(OnQuitRsp);
        Message.Proto.delegate_ClansModifyHeadReqRsp -= new Message.Proto.Delegate_ClansModifyHeadReqRsp(OnModifyHeadRsp);
        Message.Proto.delegate_ClansBuyHeadRsp -= new Message.Proto.Delegate_ClansBuyHeadRsp(OnBuyHeadRsp);
        Message.Proto.delegate_ClansGetRewardRsp -= new Message.Proto.Delegate_ClansGetRewardRsp(OnGetReward);
    }

    void OnRecvClanSearchRsp(Message.ClansSearchRsp p)
    {
        var model = DataProxy.Get<ClansSearchModel>();
        // The result list reference is replaced, not merged, so each search shows only its latest
        // results.
        model.info = p.info;
        Singleton<EventManager>.Instance.FireEvent(GameEventType.ClansSearchRsp);
    }
}
