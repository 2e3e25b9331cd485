/*
 * Turns game events into calls on the battle UI singletons through OnEvent, which switches on the
 * event type. A player death updates UIBattle, unless the first-battle guide is active, and adds a
 * kill entry to UIBattleInfos when both players are found. Battle start initialises UIBattle,
 * plays the kill-group tween, applies the custom joystick two frames later and then fires an
 * auto-lock setting event. PlayingEventInfo records a battle-event UI, its playing flag and the
 * UI's starting local position.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI event manager.
/// </summary>
public class UIEventManager
{
    #region structs
    /// <summary>
    /// The play event info
    /// 按事件类型划分的播放状态信息
    /// </summary>
    protected class PlayingEventInfo
    {
        public int pilotID;                 // pilot ID
        public UIBattleEvent ui;            // UI object fire that events
        public bool isPlaying;              // doing the event or not
        protected Vector3 initalPos;        // initial position of the ui

        /// <summary>
        /// Reads ui.transform at once, so ui must not be null here, although Stop does check for
        /// null.
        /// </summary>
        public PlayingEventInfo(UIBattleEvent ui)
        {
            this.ui = ui;
            isPlaying = false;
            initalPos = ui.transform.localPosition;
        }

        /// <summary>
        /// The flag is cleared even when the ui is gone, and End is called only while it still
        /// exists.
        /// </summary>
        public void Stop()
        {
            isPlaying = false;
            if (ui != null)
            {
                ui.End();
            }
        }
    }
    #endregion

    #region fields
    protected PlayingEventInfo[] playingEvents;
    private UIBattleEvent[] uis;
    protected Vector3 initalPos;            // initial position of the ui
    #endregion

    #region constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="UIEventManager"/> class.
    /// </summary>
    public UIEventManager()
    {
    }
    #endregion

    #region methods

    private IEnumerator DelayCustomJoystick()
    {
        // Two null yields wait two frames before the joystick is applied after battle start.
        yield return null;
        yield return null;
        UIBattle.instance.CustomJoystick();
    }


    /// <summary>
    /// Raises the event event.
    /// </summary>
    /// <param name="ev">Ev.</param>
    /// <param name="args">Arguments.</param>
    public void OnEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.PlayerDead:
                {
                    // args[0] is the killed player's id and args[1] is the killer's id. Both are
                    // boxed ints, and the unboxing cast fails for any other boxed type.
                    int killed = (int)args[0];

                    // While the first-battle guide runs, UIBattle is not told about deaths, but
                    // the kill entry below is still added.
                    if (SysEnv.firstBattleGuide == false)
                    {
                        UIBattle.instance.OnAnyPlayerDead((uint)killed);
                    }

                    int killer = (int)args[1];
			
                    BattlePlayer player = BattlePlayerManager.GetPlayer((uint)killer);
                    BattlePlayer killedMan = BattlePlayerManager.GetPlayer((uint)killed);

                    // Either id may not map to a player, and then no kill entry is shown.
                    if (player != null && killedMan != null)
                    {
                        UIBattleInfos.instance.kill(player, killedMan);
                    }
                }
                break;

            case GameEventType.BattleTime:
                break;

            case GameEventType.BattleStart:
                if(UIBattle.instance)
                {
                    UIBattle.instance.InitOnBattleStart();
                    UIBattle.instance.playerKillGroup.Tween(null);
                    // The coroutine runs on UIBattle.instance, so it stops if that object is
                    // destroyed before the two frames pass.
                    UIBattle.instance.StartCoroutine(DelayCustomJoystick());
                }
                // Fired even when UIBattle.instance is missing.
                DortaLix.EventManager.Instance.FireEvent(GameEventType.GameSetting_AutoLockChange, new object[0]);
                break;
            case GameEventType.GameSetting_CustomJoystick:
                if (UIBattle.instance)
                {
                    UIBattle.instance.CustomJoystick();
                }
                break;
        }
    }


	#endregion
}
