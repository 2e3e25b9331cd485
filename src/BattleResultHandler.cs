using Message;
using Struct;
using DortaLix;

///
/// A class that handles the battle result message.
///
public class BattleResultHandler : NetInterface
{
    /// Construction function.
    public BattleResultHandler ()
    {
    }

    ///
    /// Implement from the interface and do somethings when register.
    ///
    public void OnRegister()
    {
        Proto.delegate_BattleResultRsp += OnRecvBattleResult;
    }
    /// 
    /// 战报
    /// 
    /// <param name="p">P.</param>
	private void OnRecvBattleResult(BattleResultRsp p){
        // The report is stored before the event fires, so listeners see it in the model's lists.
        DataWrapper.Player.instance.battleResult.AddResult(p);
        foreach (var data in p.resultInfo) {
            var info = (Struct.BattleResultInfo)data;
            if (info.userid == SysEnv.userID) {
                // Medals are updated only for the local player's entry.
                PlayerMedal.UpdateTankMadels(info.tankid, info.honor);
                break;
            }
        }
        // This flag and the event are raised for every report, including ones that show only the
        // popup.
        DataWrapper.Player.instance._isNewMessage=true;
        DortaLix.EventManager.Instance.FireEvent(GameEventType.RecvBattleResult);//战报添加新战报刷新界面
	}

    ///
    /// Implement from the interface and do somethings when unregister.
    ///
    public void OnUnRegister()
    {
        Proto.delegate_BattleResultRsp -= OnRecvBattleResult;
    }
}
