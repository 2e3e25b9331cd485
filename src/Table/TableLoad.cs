/*
 * Fans five lifecycle operations out to the same 44 data tables in namespace Table.
 * LoadFromResources, LoadBinFromResources and LoadFromStreaming are three alternative loaders, and
 * Clear and UnLoad follow the same pattern. Each method is a straight run of static calls with no
 * branching, return value or error handling, so each table's own method decides where its data
 * comes from and what clearing or unloading means. TableManager.Clear reaches every table through
 * Clear here. All five lists hold the same names in the same case-insensitive alphabetical order,
 * so they can be compared line by line.
 */
namespace Table
{
    /// <summary>
    /// Has no fields, and every call goes to a static method on a table type, so nothing here
    /// remembers which loader ran last or whether a load already happened.
    /// </summary>
    public class TableLoad
    {
        /// <summary>
        /// Calls every table's LoadFromResources in list order. A table left out of this list stays
        /// unloaded on this path even if the other four lists include it, so a new table has to be
        /// added to all five methods. Calling this twice repeats every table load, so skipping
        /// reloads is left to the caller.
        /// </summary>
        public static void LoadFromResources()
        {
            // The calls run one after another on the calling thread. An exception thrown by any
            // table stops the sequence there, leaving the tables earlier in the list loaded and
            // the later ones untouched.
            ActiveContainer.LoadFromResources();
            ActiveCumulativeRecharge.LoadFromResources();
            ActiveOpen.LoadFromResources();
            ActiveRewards.LoadFromResources();
            ActiveSevenLogin.LoadFromResources();
            Affiche.LoadFromResources();
            Battlefield.LoadFromResources();
            BattleItem.LoadFromResources();
            ClansWeekReward.LoadFromResources();
            DirtyWords.LoadFromResources();
            Effect.LoadFromResources();
            GameTips.LoadFromResources();
            Honor.LoadFromResources();
            HurtTips.LoadFromResources();
            MailReward.LoadFromResources();
            Map.LoadFromResources();
            Message.LoadFromResources();
            OpenBoxInfo.LoadFromResources();
            Parking.LoadFromResources();
            PilotSkill.LoadFromResources();
            PropValue.LoadFromResources();
            QiXunGift.LoadFromResources();
            RandomName1.LoadFromResources();
            RandomName2.LoadFromResources();
            RandomName3.LoadFromResources();
            RandValue.LoadFromResources();
            Recharge.LoadFromResources();
            RechargeGift.LoadFromResources();
            Tank.LoadFromResources();
            TankCoating.LoadFromResources();
            // TurrentAccuracy.Update reads this table through Get with the tank's BodyID to fetch
            // AimSpread1 to AimSpread8 for the aim circle.
            TankComponentBody.LoadFromResources();
            TankComponentEngine.LoadFromResources();
            TankComponentGun.LoadFromResources();
            TankComponentRadio.LoadFromResources();
            TankComponentTrack.LoadFromResources();
            TankComponentTurret.LoadFromResources();
            TankDamageModule.LoadFromResources();
            TankDamagePilot.LoadFromResources();
            // TankEquip is the type that BattlePlayer.self.GetEquip returns in
            // TurrentAccuracy.Update, where its EffectValue1 narrows the aim circle while the tank
            // or turret moves.
            TankEquip.LoadFromResources();
            TankGun.LoadFromResources();
            TankNormalEffect.LoadFromResources();
            TankTree.LoadFromResources();
            TaskDaily.LoadFromResources();
            Vip.LoadFromResources();
        }

        /// <summary>
        /// Uses the same 44 tables in the same order as LoadFromResources, but calls each table's
        /// LoadBinFromResources instead. Which of the three loaders runs is decided outside this
        /// class, so a table missing from this list loads only on the other paths.
        /// </summary>
        public static void LoadBinFromResources()
        {
            ActiveContainer.LoadBinFromResources();
            ActiveCumulativeRecharge.LoadBinFromResources();
            ActiveOpen.LoadBinFromResources();
            ActiveRewards.LoadBinFromResources();
            ActiveSevenLogin.LoadBinFromResources();
            Affiche.LoadBinFromResources();
            Battlefield.LoadBinFromResources();
            BattleItem.LoadBinFromResources();
            ClansWeekReward.LoadBinFromResources();
            DirtyWords.LoadBinFromResources();
            Effect.LoadBinFromResources();
            GameTips.LoadBinFromResources();
            Honor.LoadBinFromResources();
            HurtTips.LoadBinFromResources();
            MailReward.LoadBinFromResources();
            Map.LoadBinFromResources();
            Message.LoadBinFromResources();
            OpenBoxInfo.LoadBinFromResources();
            Parking.LoadBinFromResources();
            PilotSkill.LoadBinFromResources();
            PropValue.LoadBinFromResources();
            QiXunGift.LoadBinFromResources();
            RandomName1.LoadBinFromResources();
            RandomName2.LoadBinFromResources();
            RandomName3.LoadBinFromResources();
            RandValue.LoadBinFromResources();
            Recharge.LoadBinFromResources();
            RechargeGift.LoadBinFromResources();
            Tank.LoadBinFromResources();
            TankCoating.LoadBinFromResources();
            TankComponentBody.LoadBinFromResources();
            TankComponentEngine.LoadBinFromResources();
            TankComponentGun.LoadBinFromResources();
            TankComponentRadio.LoadBinFromResources();
            TankComponentTrack.LoadBinFromResources();
            TankComponentTurret.LoadBinFromResources();
            TankDamageModule.LoadBinFromResources();
            TankDamagePilot.LoadBinFromResources();
            TankEquip.LoadBinFromResources();
            TankGun.LoadBinFromResources();
            TankNormalEffect.LoadBinFromResources();
            TankTree.LoadBinFromResources();
            TaskDaily.LoadBinFromResources();
            Vip.LoadBinFromResources();
        }

        /// <summary>
        /// This third loading path uses the same table list. Like the others it returns nothing, so
        /// a failure reaches the caller only as an exception that stops the sequence partway.
        /// </summary>
        public static void LoadFromStreaming()
        {
            ActiveContainer.LoadFromStreaming();
            ActiveCumulativeRecharge.LoadFromStreaming();
            ActiveOpen.LoadFromStreaming();
            ActiveRewards.LoadFromStreaming();
            ActiveSevenLogin.LoadFromStreaming();
            Affiche.LoadFromStreaming();
            Battlefield.LoadFromStreaming();
            BattleItem.LoadFromStreaming();
            ClansWeekReward.LoadFromStreaming();
            DirtyWords.LoadFromStreaming();
            Effect.LoadFromStreaming();
            GameTips.LoadFromStreaming();
            Honor.LoadFromStreaming();
            HurtTips.LoadFromStreaming();
            MailReward.LoadFromStreaming();
            Map.LoadFromStreaming();
            Message.LoadFromStreaming();
            OpenBoxInfo.LoadFromStreaming();
            Parking.LoadFromStreaming();
            PilotSkill.LoadFromStreaming();
            PropValue.LoadFromStreaming();
            QiXunGift.LoadFromStreaming();
            RandomName1.LoadFromStreaming();
            RandomName2.LoadFromStreaming();
            RandomName3.LoadFromStreaming();
            RandValue.LoadFromStreaming();
            Recharge.LoadFromStreaming();
            RechargeGift.LoadFromStreaming();
            Tank.LoadFromStreaming();
            TankCoating.LoadFromStreaming();
            TankComponentBody.LoadFromStreaming();
            TankComponentEngine.LoadFromStreaming();
            TankComponentGun.LoadFromStreaming();
            TankComponentRadio.LoadFromStreaming();
            TankComponentTrack.LoadFromStreaming();
            TankComponentTurret.LoadFromStreaming();
            TankDamageModule.LoadFromStreaming();
            TankDamagePilot.LoadFromStreaming();
            TankEquip.LoadFromStreaming();
            TankGun.LoadFromStreaming();
            TankNormalEffect.LoadFromStreaming();
            TankTree.LoadFromStreaming();
            TaskDaily.LoadFromStreaming();
            Vip.LoadFromStreaming();
        }

        /// <summary>
        /// Calls Clear on every table. TableManager.Clear runs this and then resets its m_isLoad
        /// flag, so the next TableManager.Load calls LoadTable again. What Clear does to each
        /// table, as opposed to UnLoad, is defined in the table types.
        /// </summary>
        public static void Clear()
        {
            // An exception from one table's Clear leaves the tables after it still holding their
            // data. TableManager.Clear then never reaches its flag reset.
            ActiveContainer.Clear();
            ActiveCumulativeRecharge.Clear();
            ActiveOpen.Clear();
            ActiveRewards.Clear();
            ActiveSevenLogin.Clear();
            Affiche.Clear();
            Battlefield.Clear();
            BattleItem.Clear();
            ClansWeekReward.Clear();
            DirtyWords.Clear();
            Effect.Clear();
            GameTips.Clear();
            Honor.Clear();
            HurtTips.Clear();
            MailReward.Clear();
            Map.Clear();
            Message.Clear();
            OpenBoxInfo.Clear();
            Parking.Clear();
            PilotSkill.Clear();
            PropValue.Clear();
            QiXunGift.Clear();
            RandomName1.Clear();
            RandomName2.Clear();
            RandomName3.Clear();
            RandValue.Clear();
            Recharge.Clear();
            RechargeGift.Clear();
            Tank.Clear();
            TankCoating.Clear();
            TankComponentBody.Clear();
            TankComponentEngine.Clear();
            TankComponentGun.Clear();
            TankComponentRadio.Clear();
            TankComponentTrack.Clear();
            TankComponentTurret.Clear();
            TankDamageModule.Clear();
            TankDamagePilot.Clear();
            TankEquip.Clear();
            TankGun.Clear();
            TankNormalEffect.Clear();
            TankTree.Clear();
            TaskDaily.Clear();
            Vip.Clear();
        }

        /// <summary>
        /// Calls UnLoad on every table in the same order as the loaders. TableManager resets
        /// m_isLoad in its Clear, which calls TableLoad.Clear rather than this method, so unloading
        /// through here leaves that flag unchanged.
        /// </summary>
        public static void UnLoad()
        {
            ActiveContainer.UnLoad();
            ActiveCumulativeRecharge.UnLoad();
            ActiveOpen.UnLoad();
            ActiveRewards.UnLoad();
            ActiveSevenLogin.UnLoad();
            Affiche.UnLoad();
            Battlefield.UnLoad();
            BattleItem.UnLoad();
            ClansWeekReward.UnLoad();
            DirtyWords.UnLoad();
            Effect.UnLoad();
            GameTips.UnLoad();
            Honor.UnLoad();
            HurtTips.UnLoad();
            MailReward.UnLoad();
            Map.UnLoad();
            Message.UnLoad();
            OpenBoxInfo.UnLoad();
            Parking.UnLoad();
            PilotSkill.UnLoad();
            PropValue.UnLoad();
            QiXunGift.UnLoad();
            RandomName1.UnLoad();
            RandomName2.UnLoad();
            RandomName3.UnLoad();
            RandValue.UnLoad();
            Recharge.UnLoad();
            RechargeGift.UnLoad();
            Tank.UnLoad();
            TankCoating.UnLoad();
            TankComponentBody.UnLoad();
            TankComponentEngine.UnLoad();
            TankComponentGun.UnLoad();
            TankComponentRadio.UnLoad();
            TankComponentTrack.UnLoad();
            TankComponentTurret.UnLoad();
            TankDamageModule.UnLoad();
            TankDamagePilot.UnLoad();
            TankEquip.UnLoad();
            TankGun.UnLoad();
            TankNormalEffect.UnLoad();
            TankTree.UnLoad();
            TaskDaily.UnLoad();
            Vip.UnLoad();
        }
    }
}
