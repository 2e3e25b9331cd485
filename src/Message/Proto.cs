// The table of the messages a client can receive and the per-message delegates their handlers
// subscribe to (Proto.delegate_X with =, +=, -= and = null).
using RakNet;

namespace Message
{
    /// <summary>
    /// Register builds the (major, minor) → class table from every message class of this assembly;
    /// Decode turns the bytes of one message (header, then body) into its class; Dispatch hands a
    /// decoded message to the delegate named after its class. Inside namespace Message the class
    /// Message.System hides the System namespace and Message.Type hides System.Type, hence the
    /// global:: names.
    /// </summary>
    public static class Proto
    {
        /// <summary>
        /// Maps Key(major, minor) to a message class. It stays null until Register first runs,
        /// which Find does on demand, and is only ever replaced as a whole.
        /// </summary>
        private static global::System.Collections.Generic.Dictionary<int, global::System.Type> classes;
        /// <summary>
        /// For each message class, holds the delegate field Dispatch found for it, or null when
        /// there is none or its parameter type differs. The null is cached too, so the lookup and
        /// the check run once per class.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Reflection.FieldInfo> delegateFields =
            new global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Reflection.FieldInfo>();

        /// <summary>
        /// (Re)builds the table: every concrete BaseMessage subclass whose new instance names a major
        /// command (the major bases System, Battle, Logic, DB and SocialServer name none). Only one
        /// class may hold a (major, minor) pair: a second one is logged as a clash and left out.
        /// The delegates are not touched, so calling it again keeps every subscription.
        /// </summary>
        public static void Register()
        {
            // The table is filled locally and published in one assignment at the end, so Find
            // never reads a half-built table.
            var table = new global::System.Collections.Generic.Dictionary<int, global::System.Type>();
            global::System.Type[] types = typeof(BaseMessage).Assembly.GetTypes();
            // Sorting by full name makes the class kept on a clash the same on every run. If A.Msg
            // and B.Msg report equal commands, A.Msg wins because it sorts first, whatever order
            // GetTypes returned.
            global::System.Array.Sort(types, (a, b) => string.CompareOrdinal(a.FullName, b.FullName));
            foreach (global::System.Type t in types)
            {
                // Activator.CreateInstance below needs a public parameterless constructor.
                // GetConstructor(EmptyTypes) finds only public ones, so a class without one is
                // skipped instead of throwing.
                if (t.IsAbstract || !t.IsSubclassOf(typeof(BaseMessage)) || t.GetConstructor(global::System.Type.EmptyTypes) == null)
                {
                    continue;
                }
                // The command numbers are read from a fresh instance, so every message class must
                // set them when it is constructed.
                BaseMessage m = (BaseMessage)global::System.Activator.CreateInstance(t);
                // No key with major 0 ever enters the table, so Decode always reports a received
                // header with major 0 as unknown.
                if (m.majorCmd == 0)
                {
                    continue;
                }
                int key = Key(m.majorCmd, m.minorCmd);
                global::System.Type held;
                // Checking before inserting keeps the first class and logs the second, where
                // Dictionary.Add would throw on the duplicate key.
                if (table.TryGetValue(key, out held))
                {
                    Util.LogError("[Proto] " + m.majorCmd + "/" + m.minorCmd + " clash: " + held.FullName + " and " + t.FullName + "; keeping " + held.FullName);
                    continue;
                }
                table[key] = t;
            }
            classes = table;
        }

        /// <summary>
        /// The class registered for (major, minor), or null.
        /// </summary>
        public static global::System.Type Find(byte major, short minor)
        {
            // The first build is lazy. Any later change to the table needs an explicit Register
            // call.
            if (classes == null)
            {
                Register();
            }
            global::System.Type t;
            return classes.TryGetValue(Key(major, minor), out t) ? t : null;
        }

        /// <summary>
        /// Reads the bytes of one message: the header through BaseMessage.Unserialize, then the body
        /// through the Unserialize of the class registered for it. Returns null, and logs why, for a
        /// header that cannot be read, an unknown (major, minor), or a body that fails to read.
        /// </summary>
        public static BaseMessage Decode(byte[] data)
        {
            // The stream is disposed in the finally block on every path, including the early null
            // returns and the catch.
            BitStream bs = new BitStream();
            try
            {
                bs.SetData(data);
                // A plain BaseMessage reads only the header, which is enough to learn which class
                // the rest of the bytes need.
                BaseMessage header = new BaseMessage();
                // A header that fails to read stops decoding before any class lookup.
                if (!header.Unserialize(bs))
                {
                    Util.LogError("[Proto] message of " + Length(data) + " bytes: header unreadable");
                    return null;
                }
                // On the first message received this may run Register.
                global::System.Type t = Find(header.majorCmd, header.minorCmd);
                if (t == null)
                {
                    Util.LogError("[Proto] unknown message " + header.majorCmd + "/" + header.minorCmd + " (" + Length(data) + " bytes)");
                    return null;
                }
                // The body is read into a new instance of the registered class; the header
                // instance is discarded.
                BaseMessage msg = (BaseMessage)global::System.Activator.CreateInstance(t);
                if (!msg.Unserialize(bs))
                {
                    Util.LogError("[Proto] " + t.Name + " " + header.majorCmd + "/" + header.minorCmd + ": body unreadable (" + Length(data) + " bytes)");
                    return null;
                }
                return msg;
            }
            catch (global::System.Exception e)
            {
                Util.LogError("[Proto] message of " + Length(data) + " bytes failed to read: " + e.Message);
                return null;
            }
            finally
            {
                bs.Dispose();
            }
        }

        /// <summary>
        /// Calls delegate_X with msg, X being msg's class. Returns false when no delegate is set
        /// (nothing happens then but a log line). An exception thrown by a handler goes to the caller.
        /// </summary>
        public static bool Dispatch(BaseMessage msg)
        {
            if (msg == null)
            {
                // A null message, such as the result of a failed Decode, returns false without
                // writing a log line.
                return false;
            }
            global::System.Type t = msg.GetType();
            global::System.Reflection.FieldInfo field;
            if (!delegateFields.TryGetValue(t, out field))
            {
                // The field is found by the class's short name alone, as a public static member of
                // Proto. For example, ActiveInfoRsp maps to delegate_ActiveInfoRsp.
                field = typeof(Proto).GetField("delegate_" + t.Name, global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Static);
                // A delegate whose single parameter is not exactly the message's class is treated
                // as absent instead of being invoked.
                if (field != null && field.FieldType.GetMethod("Invoke").GetParameters()[0].ParameterType != t)
                {
                    field = null;
                }
                delegateFields[t] = field;
            }
            // Only the FieldInfo is cached; the delegate itself is read fresh on every call.
            // Handlers added or removed after the first dispatch therefore take effect at once.
            global::System.Delegate d = field == null ? null : (global::System.Delegate)field.GetValue(null);
            if (d == null)
            {
                // A missing handler is written with Log, not LogError as the decode failures are,
                // and the message is dropped, not queued.
                Util.Log("[Proto] " + t.Name + " " + msg.majorCmd + "/" + msg.minorCmd + ": no handler");
                return false;
            }
            try
            {
                // DynamicInvoke runs every subscriber of a multicast delegate in order, and one
                // that throws stops the ones after it.
                d.DynamicInvoke(msg);
            }
            catch (global::System.Reflection.TargetInvocationException e)
            {
                // DynamicInvoke wraps a handler's exception in TargetInvocationException.
                // Rethrowing the inner exception through ExceptionDispatchInfo gives the caller
                // the handler's own exception with its original stack trace.
                global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static int Key(byte major, short minor)
        {
            // The major goes in the high bits and the minor in the low 16, so major 3, minor 5
            // gives 196613. The ushort cast keeps a negative minor inside the low 16 bits: minor
            // -1 gives 0x3FFFF, which is 262143. Without the cast, -1 would sign-extend and give
            // -1 for every major.
            return (major << 16) | (ushort)minor;
        }

        private static int Length(byte[] data)
        {
            // Lets the log lines report a size even when data is null.
            return data == null ? 0 : data.Length;
        }

        /// <summary>
        /// Each message class pairs a delegate type, whose one parameter is exactly that class,
        /// with a field named delegate_ plus the class name. Dispatch relies on both. Renaming a
        /// message class or its field, or changing the parameter type, stops that message's
        /// dispatch with only a no-handler log line.
        /// </summary>
        public delegate void Delegate_ActiveInfoRsp(ActiveInfoRsp p);
        /// <summary>
        /// Null until a handler subscribes. Assigning with = replaces every earlier subscriber,
        /// while += and -= add or remove a single one.
        /// </summary>
        public static Delegate_ActiveInfoRsp delegate_ActiveInfoRsp;

        public delegate void Delegate_ActiveOpenServerRsp(ActiveOpenServerRsp p);
        public static Delegate_ActiveOpenServerRsp delegate_ActiveOpenServerRsp;

        public delegate void Delegate_AdvertisementsInfoRsp(AdvertisementsInfoRsp p);
        public static Delegate_AdvertisementsInfoRsp delegate_AdvertisementsInfoRsp;

        public delegate void Delegate_AfficheRsp(AfficheRsp p);
        public static Delegate_AfficheRsp delegate_AfficheRsp;

        public delegate void Delegate_AppaleRechargeRsp(AppaleRechargeRsp p);
        public static Delegate_AppaleRechargeRsp delegate_AppaleRechargeRsp;

        /// <summary>
        /// The fields here are ordered by class name, but Dispatch does not depend on that order
        /// because it finds each field by name.
        /// </summary>
        public delegate void Delegate_BattleAttackRsp(BattleAttackRsp p);
        public static Delegate_BattleAttackRsp delegate_BattleAttackRsp;

        public delegate void Delegate_BattleChangeBulletRsp(BattleChangeBulletRsp p);
        public static Delegate_BattleChangeBulletRsp delegate_BattleChangeBulletRsp;

        public delegate void Delegate_BattleFieldInfoRsp(BattleFieldInfoRsp p);
        public static Delegate_BattleFieldInfoRsp delegate_BattleFieldInfoRsp;

        public delegate void Delegate_BattleFinishedStateRsp(BattleFinishedStateRsp p);
        public static Delegate_BattleFinishedStateRsp delegate_BattleFinishedStateRsp;

        public delegate void Delegate_BattleHurtTipsRsp(BattleHurtTipsRsp p);
        public static Delegate_BattleHurtTipsRsp delegate_BattleHurtTipsRsp;

        public delegate void Delegate_BattleKillInfoRsp(BattleKillInfoRsp p);
        public static Delegate_BattleKillInfoRsp delegate_BattleKillInfoRsp;

        public delegate void Delegate_BattleLightInfoRsp(BattleLightInfoRsp p);
        public static Delegate_BattleLightInfoRsp delegate_BattleLightInfoRsp;

        public delegate void Delegate_BattleLightTankRsp(BattleLightTankRsp p);
        public static Delegate_BattleLightTankRsp delegate_BattleLightTankRsp;

        public delegate void Delegate_BattleLoadStateRsp(BattleLoadStateRsp p);
        public static Delegate_BattleLoadStateRsp delegate_BattleLoadStateRsp;

        public delegate void Delegate_BattleNotExistsRsp(BattleNotExistsRsp p);
        public static Delegate_BattleNotExistsRsp delegate_BattleNotExistsRsp;

        public delegate void Delegate_BattlePlayerDeadRsp(BattlePlayerDeadRsp p);
        public static Delegate_BattlePlayerDeadRsp delegate_BattlePlayerDeadRsp;

        public delegate void Delegate_BattlePositionSyncRsp(BattlePositionSyncRsp p);
        public static Delegate_BattlePositionSyncRsp delegate_BattlePositionSyncRsp;

        public delegate void Delegate_BattleQuickTalkRsp(BattleQuickTalkRsp p);
        public static Delegate_BattleQuickTalkRsp delegate_BattleQuickTalkRsp;

        /// <summary>
        /// A BattleResultRsp passed to Dispatch reaches whatever is subscribed here at that moment.
        /// With nothing subscribed, it is dropped after a log line.
        /// </summary>
        public delegate void Delegate_BattleResultRsp(BattleResultRsp p);
        public static Delegate_BattleResultRsp delegate_BattleResultRsp;

        public delegate void Delegate_BattleStartStateRsp(BattleStartStateRsp p);
        public static Delegate_BattleStartStateRsp delegate_BattleStartStateRsp;

        public delegate void Delegate_BattleTankAttrChangeRsp(BattleTankAttrChangeRsp p);
        public static Delegate_BattleTankAttrChangeRsp delegate_BattleTankAttrChangeRsp;

        public delegate void Delegate_BattleTankBlastRsp(BattleTankBlastRsp p);
        public static Delegate_BattleTankBlastRsp delegate_BattleTankBlastRsp;

        public delegate void Delegate_BattleTankFireRsp(BattleTankFireRsp p);
        public static Delegate_BattleTankFireRsp delegate_BattleTankFireRsp;

        public delegate void Delegate_BattleTankModuleRsp(BattleTankModuleRsp p);
        public static Delegate_BattleTankModuleRsp delegate_BattleTankModuleRsp;

        public delegate void Delegate_BattleTankPilotRsp(BattleTankPilotRsp p);
        public static Delegate_BattleTankPilotRsp delegate_BattleTankPilotRsp;

        public delegate void Delegate_BattleTrustAIRsp(BattleTrustAIRsp p);
        public static Delegate_BattleTrustAIRsp delegate_BattleTrustAIRsp;

        public delegate void Delegate_BattleUseItemRsp(BattleUseItemRsp p);
        public static Delegate_BattleUseItemRsp delegate_BattleUseItemRsp;

        public delegate void Delegate_BattleWaitStateRsp(BattleWaitStateRsp p);
        public static Delegate_BattleWaitStateRsp delegate_BattleWaitStateRsp;

        public delegate void Delegate_BuyVipReqRsp(BuyVipReqRsp p);
        public static Delegate_BuyVipReqRsp delegate_BuyVipReqRsp;

        public delegate void Delegate_ChangeBattleTankRsp(ChangeBattleTankRsp p);
        public static Delegate_ChangeBattleTankRsp delegate_ChangeBattleTankRsp;

        public delegate void Delegate_ChatFriendRsp(ChatFriendRsp p);
        public static Delegate_ChatFriendRsp delegate_ChatFriendRsp;

        public delegate void Delegate_ChatRoomRsp(ChatRoomRsp p);
        public static Delegate_ChatRoomRsp delegate_ChatRoomRsp;

        public delegate void Delegate_ChatWorldRsp(ChatWorldRsp p);
        public static Delegate_ChatWorldRsp delegate_ChatWorldRsp;

        public delegate void Delegate_ClansAgreeJoinRsp(ClansAgreeJoinRsp p);
        public static Delegate_ClansAgreeJoinRsp delegate_ClansAgreeJoinRsp;

        public delegate void Delegate_ClansApplyJoinReqRsp(ClansApplyJoinReqRsp p);
        public static Delegate_ClansApplyJoinReqRsp delegate_ClansApplyJoinReqRsp;

        public delegate void Delegate_ClansBuyHeadRsp(ClansBuyHeadRsp p);
        public static Delegate_ClansBuyHeadRsp delegate_ClansBuyHeadRsp;

        public delegate void Delegate_ClansBuyUpperLimitRsp(ClansBuyUpperLimitRsp p);
        public static Delegate_ClansBuyUpperLimitRsp delegate_ClansBuyUpperLimitRsp;

        public delegate void Delegate_ClansCreateRsp(ClansCreateRsp p);
        public static Delegate_ClansCreateRsp delegate_ClansCreateRsp;

        public delegate void Delegate_ClansDetailRsp(ClansDetailRsp p);
        public static Delegate_ClansDetailRsp delegate_ClansDetailRsp;

        public delegate void Delegate_ClansGetRewardRsp(ClansGetRewardRsp p);
        public static Delegate_ClansGetRewardRsp delegate_ClansGetRewardRsp;

        public delegate void Delegate_ClansModifyHeadReqRsp(ClansModifyHeadReqRsp p);
        public static Delegate_ClansModifyHeadReqRsp delegate_ClansModifyHeadReqRsp;

        public delegate void Delegate_ClansModifyInfoRsp(ClansModifyInfoRsp p);
        public static Delegate_ClansModifyInfoRsp delegate_ClansModifyInfoRsp;

        public delegate void Delegate_ClansModifyPosReqRsp(ClansModifyPosReqRsp p);
        public static Delegate_ClansModifyPosReqRsp delegate_ClansModifyPosReqRsp;

        public delegate void Delegate_ClansQuitRsp(ClansQuitRsp p);
        public static Delegate_ClansQuitRsp delegate_ClansQuitRsp;

        public delegate void Delegate_ClansRankRsp(ClansRankRsp p);
        public static Delegate_ClansRankRsp delegate_ClansRankRsp;

        public delegate void Delegate_ClansRefuseJoinReqRsp(ClansRefuseJoinReqRsp p);
        public static Delegate_ClansRefuseJoinReqRsp delegate_ClansRefuseJoinReqRsp;

        public delegate void Delegate_ClansRemoveMemberRsp(ClansRemoveMemberRsp p);
        public static Delegate_ClansRemoveMemberRsp delegate_ClansRemoveMemberRsp;

        public delegate void Delegate_ClansSearchRsp(ClansSearchRsp p);
        public static Delegate_ClansSearchRsp delegate_ClansSearchRsp;

        public delegate void Delegate_ContainerInfoRsp(ContainerInfoRsp p);
        public static Delegate_ContainerInfoRsp delegate_ContainerInfoRsp;

        public delegate void Delegate_ContainerOpenRsp(ContainerOpenRsp p);
        public static Delegate_ContainerOpenRsp delegate_ContainerOpenRsp;

        public delegate void Delegate_DailyTaskListRsp(DailyTaskListRsp p);
        public static Delegate_DailyTaskListRsp delegate_DailyTaskListRsp;

        public delegate void Delegate_DailyTaskUpdateRsp(DailyTaskUpdateRsp p);
        public static Delegate_DailyTaskUpdateRsp delegate_DailyTaskUpdateRsp;

        public delegate void Delegate_ExchangeCoinReqRsp(ExchangeCoinReqRsp p);
        public static Delegate_ExchangeCoinReqRsp delegate_ExchangeCoinReqRsp;

        public delegate void Delegate_ExchangenGlobalExpReqRsp(ExchangenGlobalExpReqRsp p);
        public static Delegate_ExchangenGlobalExpReqRsp delegate_ExchangenGlobalExpReqRsp;

        public delegate void Delegate_FriendsApplyAddRsp(FriendsApplyAddRsp p);
        public static Delegate_FriendsApplyAddRsp delegate_FriendsApplyAddRsp;

        public delegate void Delegate_FriendsListRsp(FriendsListRsp p);
        public static Delegate_FriendsListRsp delegate_FriendsListRsp;

        public delegate void Delegate_FriendsRemoveReqRsp(FriendsRemoveReqRsp p);
        public static Delegate_FriendsRemoveReqRsp delegate_FriendsRemoveReqRsp;

        public delegate void Delegate_FriendsSearchByNameRsp(FriendsSearchByNameRsp p);
        public static Delegate_FriendsSearchByNameRsp delegate_FriendsSearchByNameRsp;

        public delegate void Delegate_MailDeleteRsp(MailDeleteRsp p);
        public static Delegate_MailDeleteRsp delegate_MailDeleteRsp;

        public delegate void Delegate_MailGetRewardReqRsp(MailGetRewardReqRsp p);
        public static Delegate_MailGetRewardReqRsp delegate_MailGetRewardReqRsp;

        public delegate void Delegate_MailListRsp(MailListRsp p);
        public static Delegate_MailListRsp delegate_MailListRsp;

        public delegate void Delegate_MatchingInfoRsp(MatchingInfoRsp p);
        public static Delegate_MatchingInfoRsp delegate_MatchingInfoRsp;

        public delegate void Delegate_MatchingStopRsp(MatchingStopRsp p);
        public static Delegate_MatchingStopRsp delegate_MatchingStopRsp;

        public delegate void Delegate_MatchingTankRsp(MatchingTankRsp p);
        public static Delegate_MatchingTankRsp delegate_MatchingTankRsp;

        public delegate void Delegate_MessageCodeRsp(MessageCodeRsp p);
        public static Delegate_MessageCodeRsp delegate_MessageCodeRsp;

        public delegate void Delegate_NotifyMessageRsp(NotifyMessageRsp p);
        public static Delegate_NotifyMessageRsp delegate_NotifyMessageRsp;

        public delegate void Delegate_PilotSkillChangeReqRsp(PilotSkillChangeReqRsp p);
        public static Delegate_PilotSkillChangeReqRsp delegate_PilotSkillChangeReqRsp;

        public delegate void Delegate_PilotSkillListRsp(PilotSkillListRsp p);
        public static Delegate_PilotSkillListRsp delegate_PilotSkillListRsp;

        public delegate void Delegate_PilotSkillQuickTrainReqRsp(PilotSkillQuickTrainReqRsp p);
        public static Delegate_PilotSkillQuickTrainReqRsp delegate_PilotSkillQuickTrainReqRsp;

        public delegate void Delegate_PlayerClanBaseInfoRsp(PlayerClanBaseInfoRsp p);
        public static Delegate_PlayerClanBaseInfoRsp delegate_PlayerClanBaseInfoRsp;

        public delegate void Delegate_PlayerDetailInfoRsp(PlayerDetailInfoRsp p);
        public static Delegate_PlayerDetailInfoRsp delegate_PlayerDetailInfoRsp;

        public delegate void Delegate_PlayerFireRsp(PlayerFireRsp p);
        public static Delegate_PlayerFireRsp delegate_PlayerFireRsp;

        public delegate void Delegate_PlayerRecordInfoRsp(PlayerRecordInfoRsp p);
        public static Delegate_PlayerRecordInfoRsp delegate_PlayerRecordInfoRsp;

        public delegate void Delegate_PlayerStateUpdateRsp(PlayerStateUpdateRsp p);
        public static Delegate_PlayerStateUpdateRsp delegate_PlayerStateUpdateRsp;

        public delegate void Delegate_RankListRsp(RankListRsp p);
        public static Delegate_RankListRsp delegate_RankListRsp;

        public delegate void Delegate_RankSelfRsp(RankSelfRsp p);
        public static Delegate_RankSelfRsp delegate_RankSelfRsp;

        public delegate void Delegate_ResourceChangeRsp(ResourceChangeRsp p);
        public static Delegate_ResourceChangeRsp delegate_ResourceChangeRsp;

        public delegate void Delegate_RoomConnBattleInfoRsp(RoomConnBattleInfoRsp p);
        public static Delegate_RoomConnBattleInfoRsp delegate_RoomConnBattleInfoRsp;

        public delegate void Delegate_RoomInfoRsp(RoomInfoRsp p);
        public static Delegate_RoomInfoRsp delegate_RoomInfoRsp;

        public delegate void Delegate_RoomRemovePlayerRsp(RoomRemovePlayerRsp p);
        public static Delegate_RoomRemovePlayerRsp delegate_RoomRemovePlayerRsp;

        public delegate void Delegate_RoomUpdatePlayerRsp(RoomUpdatePlayerRsp p);
        public static Delegate_RoomUpdatePlayerRsp delegate_RoomUpdatePlayerRsp;

        public delegate void Delegate_RoomUpdateRoomInfoRsp(RoomUpdateRoomInfoRsp p);
        public static Delegate_RoomUpdateRoomInfoRsp delegate_RoomUpdateRoomInfoRsp;

        public delegate void Delegate_TankBuyPilotExpReqRsp(TankBuyPilotExpReqRsp p);
        public static Delegate_TankBuyPilotExpReqRsp delegate_TankBuyPilotExpReqRsp;

        public delegate void Delegate_TankComponentDevRsp(TankComponentDevRsp p);
        public static Delegate_TankComponentDevRsp delegate_TankComponentDevRsp;

        public delegate void Delegate_TankComponentEquipRsp(TankComponentEquipRsp p);
        public static Delegate_TankComponentEquipRsp delegate_TankComponentEquipRsp;

        public delegate void Delegate_TankComponentInfoUpdateRsp(TankComponentInfoUpdateRsp p);
        public static Delegate_TankComponentInfoUpdateRsp delegate_TankComponentInfoUpdateRsp;

        public delegate void Delegate_TankComponentUpgradeRsp(TankComponentUpgradeRsp p);
        public static Delegate_TankComponentUpgradeRsp delegate_TankComponentUpgradeRsp;

        public delegate void Delegate_TankDetailInfoListRsp(TankDetailInfoListRsp p);
        public static Delegate_TankDetailInfoListRsp delegate_TankDetailInfoListRsp;

        public delegate void Delegate_TankDevListRsp(TankDevListRsp p);
        public static Delegate_TankDevListRsp delegate_TankDevListRsp;

        public delegate void Delegate_TankEquipBuyReqRsp(TankEquipBuyReqRsp p);
        public static Delegate_TankEquipBuyReqRsp delegate_TankEquipBuyReqRsp;

        public delegate void Delegate_TankEquipSetReqRsp(TankEquipSetReqRsp p);
        public static Delegate_TankEquipSetReqRsp delegate_TankEquipSetReqRsp;

        public delegate void Delegate_TankInfoUpdateRsp(TankInfoUpdateRsp p);
        public static Delegate_TankInfoUpdateRsp delegate_TankInfoUpdateRsp;

        public delegate void Delegate_TankItemSetReqRsp(TankItemSetReqRsp p);
        public static Delegate_TankItemSetReqRsp delegate_TankItemSetReqRsp;

        public delegate void Delegate_TankRecordInfoRsp(TankRecordInfoRsp p);
        public static Delegate_TankRecordInfoRsp delegate_TankRecordInfoRsp;

        /// <summary>
        /// A registered message class with no field in this list still decodes through Decode;
        /// Dispatch then returns false for it.
        /// </summary>
        public delegate void Delegate_TipsRsp(TipsRsp p);
        public static Delegate_TipsRsp delegate_TipsRsp;
    }
}
