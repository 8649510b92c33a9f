/*
 * Defines the protobuf-net record for one daily task: its id, progress counter and reward state,
 * plus an extension slot that keeps unrecognised fields. SortState turns the reward state into a
 * rank so lists can put claimable tasks first, then unfinished, expired and rewarded ones.
 */
namespace NetProtocal {

  #region Messages
  /// <summary>
  /// 每日任务
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "p_daily_task")]
  public class p_daily_task : global::ProtoBuf.IExtensible {
    private int _task_id;
    private int _progress;
    private e_task_reward_state _state;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Ranks are finish_not_reward 0, not_finish 1, expired 2 and reward 3. Any other state value
    /// matches no case and keeps the starting 0, so it sorts together with finish_not_reward.
    /// </summary>
    public int SortState
    {
        get
        {
            int __sortState = 0;
            switch (state)
            {
                case e_task_reward_state.not_finish:
                    __sortState = 1;
                    break;
                case e_task_reward_state.finish_not_reward:
                    __sortState = 0;
                    break;
                case e_task_reward_state.expired:
                    __sortState = 2;
                    break;
                case e_task_reward_state.reward:
                    __sortState = 3;
                    break;
            }
            return __sortState;
        }
    }

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int task_id
    {
        get { return _task_id; }
        set { _task_id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int progress
    {
        get { return _progress; }
        set { _progress = value; }
    }

    /// <summary>
    /// Field 3 is optional, and because the declared default is not_finish, a state equal to
    /// not_finish is not written when serializing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_task_reward_state.not_finish)]
    public e_task_reward_state state
    {
        get { return _state; }
        set { _state = value; }
    }

    /// <summary>
    /// The extension holder is created only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  #endregion

}
