/*
 * Builds the scripting metadata that lets behavior-tree data reach game code by number instead of
 * by name. Load fills one AgentMeta per agent kind with numbered properties and methods, each a
 * pair of lambdas or a small method object that casts the Agent argument to the concrete class and
 * forwards the call. It then registers the agent and enum types under string names, adds value
 * comparers for the two enums, and sets workspace options. UnLoad reverses the name registrations.
 * Five nested classes adapt the static Agent list helpers so their arguments can be parsed from
 * strings once and then resolved against each agent when run.
 */
namespace behaviac
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using FENVEFEN;
    using BT;
    /// <summary>
    /// Loader derived from BehaviorLoader whose Load and UnLoad overrides install and remove every
    /// registration this program's behavior trees depend on.
    /// </summary>
    public class BehaviorLoaderImplement : BehaviorLoader
    {
        /// <summary>
        /// Nothing to set up here; all work happens in Load.
        /// </summary>
        public BehaviorLoaderImplement()
        {
        }

        /// <summary>
        /// Works through four independent blocks, each creating one AgentMeta, storing it in the
        /// shared static _AgentMetas_ table and registering its members, then does the type-level
        /// registrations. It has no failure path and returns true in every case.
        /// </summary>
        public override bool Load()
        {
            // Set before any meta is built, as a whole-set value kept on AgentMeta alongside the
            // per-type tables filled below.
            AgentMeta.TotalSignature = 3763782204;
            {
                // Unlike the three blocks after it, this meta gets only the static log method and
                // the five list helpers, none of which cast self, so it carries no members of a
                // concrete agent class.
                AgentMeta a = new AgentMeta((uint)(24743406));
                // The table key and the number given to the constructor are two different values;
                // each block follows this same pairing.
                AgentMeta._AgentMetas_[2436498804] = a;

                // A static method: the lambda takes only the string argument and never touches an
                // agent. The same key and lambda shape are registered again in each of the other
                // three blocks.
                a.RegisterMethod((uint)(1045109914), 
                    new CAgentStaticMethodVoid<string>((param0) =>
                {
                    Agent.LogMessage(param0);
                }));

                // Each block creates its own fresh instances of the five list helpers, always
                // under the same five keys, so a helper can be called through any of the four
                // metas.
                a.RegisterMethod((uint)(2521019022), new CMethod_behaviac_Agent_VectorAdd());
                a.RegisterMethod((uint)(2306090221), new CMethod_behaviac_Agent_VectorClear());
                a.RegisterMethod((uint)(3483755530), new CMethod_behaviac_Agent_VectorContains());
                a.RegisterMethod((uint)(505785840), new CMethod_behaviac_Agent_VectorLength());
                a.RegisterMethod((uint)(502968959), new CMethod_behaviac_Agent_VectorRemove());
            }
            {
                // Every lambda in this block casts self to BranchTask, so calling one of them with
                // an agent of any other class throws InvalidCastException.
                AgentMeta a = new AgentMeta((uint)(624499235));
                AgentMeta._AgentMetas_[2223704332] = a;

                // A member property holds its script name plus a setter and a getter lambda; here
                // both go straight to the public id field.
                a.RegisterMemberProperty((uint)(2821134797), 
                    new CMemberProperty<int>("id", 
                    (Agent self, int value) => { ((BranchTask)(self)).id = value; },
                    (Agent self) => { return ((BranchTask)(self)).id; }));

                // Registers the whole list reference; the setter replaces the list object itself
                // rather than its contents.
                a.RegisterMemberProperty((uint)(1355709354), 
                    new CMemberProperty<List<SubTask>>("subTaskList", 
                    (Agent self, List<SubTask> value) => { ((BranchTask)(self)).subTaskList = value; },
                    (Agent self) => { return ((BranchTask)(self)).subTaskList; }));

                // Per-element access to subTaskList. The index is passed straight to the List
                // indexer, so an index outside 0 to Count minus 1 throws
                // ArgumentOutOfRangeException, and a null list throws NullReferenceException.
                a.RegisterMemberProperty((uint)(2384977165), 
                    new CMemberArrayItemProperty<SubTask>("subTaskList[]",
                    (Agent self, SubTask value, int index) => { ((BranchTask)(self)).subTaskList[index] = value; },
                    (Agent self, int index) => { return ((BranchTask)(self)).subTaskList[index]; }));

                // In CAgentMethod the first type argument is the return type and any further ones
                // are parameter types, as the next registration with its int argument shows.
                a.RegisterMethod((uint)(2889068613), 
                    new CAgentMethod<bool>((self) => { return ((BranchTask)(self)).CheckSubTask(); }));

                // The int argument is forwarded unchanged to CheckSubTaskById.
                a.RegisterMethod((uint)(3490110810), 
                    new CAgentMethod<bool, int>((self, subTaskId) => { return ((BranchTask)(self)).CheckSubTaskById(subTaskId); }));

                // This key is reused for SubTask.Finish in the next block, so which Finish runs
                // depends on which meta resolves the call.
                a.RegisterMethod((uint)(409984358), 
                    new CAgentMethodVoid((self) =>
                {
                    ((BranchTask)(self)).Finish();
                }));

                a.RegisterMethod((uint)(1045109914),
                    new CAgentStaticMethodVoid<string>((param0) =>
                    {
                        Agent.LogMessage(param0);
                    }));

                // The three parameters are passed through in the same order as the type arguments:
                // int, SubTaskType, then the list of ints.
                a.RegisterMethod((uint)(451584534), 
                    new CAgentMethodVoid<int, FENVEFEN.SubTaskType, List<int>>((self, subTaskId, subTaskType, subTaskCondition) =>
                {
                    ((BranchTask)(self)).StartSubTask(subTaskId, subTaskType, subTaskCondition);
                }));

                a.RegisterMethod((uint)(2521019022), new CMethod_behaviac_Agent_VectorAdd());
                a.RegisterMethod((uint)(2306090221), new CMethod_behaviac_Agent_VectorClear());
                a.RegisterMethod((uint)(3483755530), new CMethod_behaviac_Agent_VectorContains());
                a.RegisterMethod((uint)(505785840), new CMethod_behaviac_Agent_VectorLength());
                a.RegisterMethod((uint)(502968959), new CMethod_behaviac_Agent_VectorRemove());
            }
            {
                // Metadata for SubTask; as above, each lambda casts self to SubTask and fails for
                // any other agent class.
                AgentMeta a = new AgentMeta((uint)(2487015723));
                AgentMeta._AgentMetas_[3507181336] = a;

                a.RegisterMemberProperty((uint)(1607081430), 
                    new CMemberProperty<int>("branchTaskId", 
                    (Agent self, int value) => { ((SubTask)(self)).branchTaskId = value; },
                    (Agent self) => { return ((SubTask)(self)).branchTaskId; }));

                // Whole-list access to condition; the setter swaps the list reference.
                a.RegisterMemberProperty((uint)(3142151796), 
                    new CMemberProperty<List<int>>("condition", 
                    (Agent self, List<int> value) => { ((SubTask)(self)).condition = value; },
                    (Agent self) => { return ((SubTask)(self)).condition; }));

                // Element access into condition, with the same range and null rules as
                // subTaskList[] above.
                a.RegisterMemberProperty((uint)(379997099), 
                    new CMemberArrayItemProperty<int>("condition[]",
                    (Agent self, int value, int index) => { ((SubTask)(self)).condition[index] = value; },
                    (Agent self, int index) => { return ((SubTask)(self)).condition[index]; }));

                // Uses the same key as BranchTask's id property, so the same number names the
                // field in both metas.
                a.RegisterMemberProperty((uint)(2821134797), 
                    new CMemberProperty<int>("id", 
                    (Agent self, int value) => { ((SubTask)(self)).id = value; },
                    (Agent self) => { return ((SubTask)(self)).id; }));

                // Whole-list access to progress, swapping the reference on set.
                a.RegisterMemberProperty((uint)(3166403863), 
                    new CMemberProperty<List<int>>("progress", 
                    (Agent self, List<int> value) => { ((SubTask)(self)).progress = value; },
                    (Agent self) => { return ((SubTask)(self)).progress; }));

                // Element access into progress; an index at or past Count throws.
                a.RegisterMemberProperty((uint)(2853007170), 
                    new CMemberArrayItemProperty<int>("progress[]",
                    (Agent self, int value, int index) => { ((SubTask)(self)).progress[index] = value; },
                    (Agent self, int index) => { return ((SubTask)(self)).progress[index]; }));

                // Typed as EBTStatus, the behavior-tree status enum, so a tree can read and write
                // this field with status values directly.
                a.RegisterMemberProperty((uint)(1417409254), 
                    new CMemberProperty<EBTStatus>("subTaskState", 
                    (Agent self, EBTStatus value) => { ((SubTask)(self)).subTaskState = value; },
                    (Agent self) => { return ((SubTask)(self)).subTaskState; }));

                // The enum type used here gets a custom comparer near the end of Load, so tree
                // conditions can compare it.
                a.RegisterMemberProperty((uint)(30960959), 
                    new CMemberProperty<FENVEFEN.SubTaskType>("subTaskType", 
                    (Agent self, FENVEFEN.SubTaskType value) => { ((SubTask)(self)).subTaskType = value; },
                    (Agent self) => { return ((SubTask)(self)).subTaskType; }));

                // Returns the bool from CheckProgress unchanged, so tree conditions can branch on
                // it.
                a.RegisterMethod((uint)(1081780717), 
                    new CAgentMethod<bool>((self) => { return ((SubTask)(self)).CheckProgress(); }));

                a.RegisterMethod((uint)(3285155125), 
                    new CAgentMethodVoid((self) =>
                {
                    ((SubTask)(self)).DestroySubTask();
                }));

                a.RegisterMethod((uint)(409984358), 
                    new CAgentMethodVoid((self) =>
                {
                    ((SubTask)(self)).Finish();
                }));

                a.RegisterMethod((uint)(2187285972), 
                    new CAgentMethodVoid((self) =>
                {
                    ((SubTask)(self)).InitSubTask();
                }));

                a.RegisterMethod((uint)(1045109914),
                    new CAgentStaticMethodVoid<string>((param0) =>
                    {
                        Agent.LogMessage(param0);
                    }));

                // Shares its key with Reconnect.Update in the next block.
                a.RegisterMethod((uint)(1432703200), 
                    new CAgentMethodVoid((self) =>
                {
                    ((SubTask)(self)).Update();
                }));

                a.RegisterMethod((uint)(2521019022), new CMethod_behaviac_Agent_VectorAdd());
                a.RegisterMethod((uint)(2306090221), new CMethod_behaviac_Agent_VectorClear());
                a.RegisterMethod((uint)(3483755530), new CMethod_behaviac_Agent_VectorContains());
                a.RegisterMethod((uint)(505785840), new CMethod_behaviac_Agent_VectorLength());
                a.RegisterMethod((uint)(502968959), new CMethod_behaviac_Agent_VectorRemove());
            }
            {
                // Metadata for Reconnect; every lambda casts self to Reconnect.
                AgentMeta a = new AgentMeta((uint)(1974393838));
                AgentMeta._AgentMetas_[1580364898] = a;

                // This property goes through the _set_ and _get_ methods instead of a field; the
                // same holds for curRetryTimes, interval, isLoginTimeout and totalRetryTimes,
                // while the other properties in this block read and write fields directly.
                a.RegisterMemberProperty((uint)(3132378822), 
                    new CMemberProperty<int>("clickBtnId", 
                    (Agent self, int value) => { ((Reconnect)(self))._set_clickBtnId(value); },
                    (Agent self) => { return ((Reconnect)(self))._get_clickBtnId(); }));

                a.RegisterMemberProperty((uint)(1649076587), 
                    new CMemberProperty<int>("curRetryTimes", 
                    (Agent self, int value) => { ((Reconnect)(self))._set_curRetryTimes(value); },
                    (Agent self) => { return ((Reconnect)(self))._get_curRetryTimes(); }));

                // Plain int field access, with no accessor method in between.
                a.RegisterMemberProperty((uint)(323210794), 
                    new CMemberProperty<int>("gameStartState", 
                    (Agent self, int value) => { ((Reconnect)(self)).gameStartState = value; },
                    (Agent self) => { return ((Reconnect)(self)).gameStartState; }));

                a.RegisterMemberProperty((uint)(4129375035), 
                    new CMemberProperty<bool>("hasAccount", 
                    (Agent self, bool value) => { ((Reconnect)(self)).hasAccount = value; },
                    (Agent self) => { return ((Reconnect)(self)).hasAccount; }));

                a.RegisterMemberProperty((uint)(797525399), 
                    new CMemberProperty<int>("interval", 
                    (Agent self, int value) => { ((Reconnect)(self))._set_interval(value); },
                    (Agent self) => { return ((Reconnect)(self))._get_interval(); }));

                a.RegisterMemberProperty((uint)(3682171783), 
                    new CMemberProperty<bool>("isFinished", 
                    (Agent self, bool value) => { ((Reconnect)(self)).isFinished = value; },
                    (Agent self) => { return ((Reconnect)(self)).isFinished; }));

                a.RegisterMemberProperty((uint)(3150821598), 
                    new CMemberProperty<bool>("isLoginSuccess", 
                    (Agent self, bool value) => { ((Reconnect)(self)).isLoginSuccess = value; },
                    (Agent self) => { return ((Reconnect)(self)).isLoginSuccess; }));

                a.RegisterMemberProperty((uint)(2152585660), 
                    new CMemberProperty<bool>("isLoginTimeout", 
                    (Agent self, bool value) => { ((Reconnect)(self))._set_isLoginTimeout(value); },
                    (Agent self) => { return ((Reconnect)(self))._get_isLoginTimeout(); }));

                a.RegisterMemberProperty((uint)(102252681), 
                    new CMemberProperty<bool>("isSocketPackageFinish", 
                    (Agent self, bool value) => { ((Reconnect)(self)).isSocketPackageFinish = value; },
                    (Agent self) => { return ((Reconnect)(self)).isSocketPackageFinish; }));

                a.RegisterMemberProperty((uint)(1314596501), 
                    new CMemberProperty<int>("needCreateRoleState", 
                    (Agent self, int value) => { ((Reconnect)(self)).needCreateRoleState = value; },
                    (Agent self) => { return ((Reconnect)(self)).needCreateRoleState; }));

                a.RegisterMemberProperty((uint)(1236816762), 
                    new CMemberProperty<bool>("needNetwork", 
                    (Agent self, bool value) => { ((Reconnect)(self)).needNetwork = value; },
                    (Agent self) => { return ((Reconnect)(self)).needNetwork; }));

                // The enum type of this property is registered with a comparer near the end of
                // Load.
                a.RegisterMemberProperty((uint)(39106361), 
                    new CMemberProperty<eNetWorkState>("netWorkState", 
                    (Agent self, eNetWorkState value) => { ((Reconnect)(self)).netWorkState = value; },
                    (Agent self) => { return ((Reconnect)(self)).netWorkState; }));

                a.RegisterMemberProperty((uint)(1045276471), 
                    new CMemberProperty<int>("totalRetryTimes", 
                    (Agent self, int value) => { ((Reconnect)(self))._set_totalRetryTimes(value); },
                    (Agent self) => { return ((Reconnect)(self))._get_totalRetryTimes(); }));

                // Void methods like this one are called only for their effect on the agent;
                // nothing is returned to the tree.
                a.RegisterMethod((uint)(2283347487), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).AutoConnect();
                }));

                // The bool results of this and the other CAgentMethod<bool> registrations here are
                // handed back to the caller unchanged.
                a.RegisterMethod((uint)(3814614103), 
                    new CAgentMethod<bool>((self) => { return ((Reconnect)(self)).CheckNetworkState(); }));

                a.RegisterMethod((uint)(1482362516), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ClearLocalAccount();
                }));

                a.RegisterMethod((uint)(646267533), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ClearOpenNetworkPanel();
                }));

                a.RegisterMethod((uint)(3645103303), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).GameStart();
                }));

                a.RegisterMethod((uint)(676901822), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).GoToMainMenu();
                }));

                a.RegisterMethod((uint)(1096621076), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).HideTips();
                }));

                a.RegisterMethod((uint)(473312699), 
                    new CAgentMethod<bool>((self) => { return ((Reconnect)(self)).IsConnected(); }));

                a.RegisterMethod((uint)(2838346160), 
                    new CAgentMethod<bool>((self) => { return ((Reconnect)(self)).IsOpenNetworkPanel(); }));

                a.RegisterMethod((uint)(1225228014), 
                    new CAgentMethod<bool>((self) => { return ((Reconnect)(self)).IsRetryOutOfTimes(); }));

                a.RegisterMethod((uint)(2667453944), 
                    new CAgentMethod<bool>((self) => { return ((Reconnect)(self)).IsTimeout(); }));

                a.RegisterMethod((uint)(1936739875), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).LoadFullDB();
                }));

                a.RegisterMethod((uint)(334986759), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).LoadSyncDB();
                }));

                a.RegisterMethod((uint)(1483021109), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).LoginToServer();
                }));

                // Same static log registration as in the other blocks, under the same key.
                a.RegisterMethod((uint)(1045109914),
                    new CAgentStaticMethodVoid<string>((param0) =>
                    {
                        Agent.LogMessage(param0);
                    }));

                a.RegisterMethod((uint)(1079240469), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).OnConnectSuccess();
                }));

                a.RegisterMethod((uint)(3233422981), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).OnLoginSuccess();
                }));

                a.RegisterMethod((uint)(2062366068), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowAccountNeedNetWork();
                }));

                a.RegisterMethod((uint)(2990925457), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowLoginPanel();
                }));

                a.RegisterMethod((uint)(4165754363), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowLoginTips();
                }));

                a.RegisterMethod((uint)(3889445909), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowLoseConnectTip();
                }));

                a.RegisterMethod((uint)(2882810943), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowMessageBox();
                }));

                a.RegisterMethod((uint)(3669282719), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowNeedLogin();
                }));

                a.RegisterMethod((uint)(2122698996), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowPanelNeedNetwork();
                }));

                a.RegisterMethod((uint)(1217476312), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).ShowReconnectTips();
                }));

                a.RegisterMethod((uint)(1432703200), 
                    new CAgentMethodVoid((self) =>
                {
                    ((Reconnect)(self)).Update();
                }));

                a.RegisterMethod((uint)(2521019022), new CMethod_behaviac_Agent_VectorAdd());
                a.RegisterMethod((uint)(2306090221), new CMethod_behaviac_Agent_VectorClear());
                a.RegisterMethod((uint)(3483755530), new CMethod_behaviac_Agent_VectorContains());
                a.RegisterMethod((uint)(505785840), new CMethod_behaviac_Agent_VectorLength());
                a.RegisterMethod((uint)(502968959), new CMethod_behaviac_Agent_VectorRemove());
            }
            // Maps each agent class and enum to the string name used for it; UnLoad removes each
            // of these with the same type and string.
            AgentMeta.Register<Agent>("behaviac.Agent");
            AgentMeta.Register<BranchTask>("FENVEFEN.BranchTask");
            AgentMeta.Register<SubTask>("FENVEFEN.SubTask");
            AgentMeta.Register<Reconnect>("BT.Reconnect");
            AgentMeta.Register<FENVEFEN.SubTaskType>("FENVEFEN.SubTaskType");
            // Attaches a comparer type to the enum just registered; the same is done for
            // eNetWorkState below.
            ComparerRegister.RegisterType<FENVEFEN.SubTaskType, CompareValue_FENVEFEN_SubTaskType>();
            AgentMeta.Register<eNetWorkState>("eNetWorkState");
            ComparerRegister.RegisterType<eNetWorkState, CompareValue_eNetWorkState>();
            // Registers the instance name "Self" for SubTask; UnLoad removes it with the same
            // arguments.
            Agent.RegisterInstanceName<SubTask>("Self");
            // A setting on the shared workspace singleton, left true after Load returns; UnLoad
            // does not change it back.
            Workspace.Instance.UseIntValue = true;
            // Reached in every case; nothing above returns false.
            return true;
        }

        /// <summary>
        /// Removes the six type names and the one instance name added at the end of Load, each with
        /// the same type argument and string. The metas placed in _AgentMetas_ and the comparer
        /// registrations are left as they are.
        /// </summary>
        public override bool UnLoad()
        {
            AgentMeta.UnRegister<Agent>("behaviac.Agent");
            AgentMeta.UnRegister<BranchTask>("FENVEFEN.BranchTask");
            AgentMeta.UnRegister<SubTask>("FENVEFEN.SubTask");
            AgentMeta.UnRegister<Reconnect>("BT.Reconnect");
            AgentMeta.UnRegister<FENVEFEN.SubTaskType>("FENVEFEN.SubTaskType");
            AgentMeta.UnRegister<eNetWorkState>("eNetWorkState");
            Agent.UnRegisterInstanceName<SubTask>("Self");

            // Returns true in every case.
            return true;
        }

        /// <summary>
        /// Adapter from the method-object interface to Agent.VectorAdd. Load turns two parameter
        /// strings into instance members once, and each Run resolves them against the given agent.
        /// </summary>
        private class CMethod_behaviac_Agent_VectorAdd : CAgentMethodVoidBase
        {
            public CMethod_behaviac_Agent_VectorAdd()
            {
            }

            /// <summary>
            /// Passes rhs to the base copy constructor and copies none of this class's own fields,
            /// so on a clone _param0 and _param1 stay null until Load is called on it.
            /// </summary>
            public CMethod_behaviac_Agent_VectorAdd(CMethod_behaviac_Agent_VectorAdd rhs) : base(rhs)
            {
            }

            /// <summary>
            /// Uses the copy constructor, so the base fields of this object are carried over to the
            /// new one.
            /// </summary>
            public override IMethod Clone()
            {
                return new CMethod_behaviac_Agent_VectorAdd(this);
            }

            /// <summary>
            /// Needs at least two entries in paramStrs; fewer throws IndexOutOfRangeException. The
            /// instance string is stored on the inherited _instance field.
            /// </summary>
            public override void Load(string instance, string[] paramStrs)
            {
                this._instance = instance;

                // Parsed as an IList member, the list to add to; the next line parses the element
                // as a plain object.
                this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
                this._param1 = AgentMeta.ParseProperty<object>(paramStrs[1]);
            }

            /// <summary>
            /// Both members are resolved against self on every call, so the list and the value can
            /// differ from one agent to the next.
            /// </summary>
            public override void Run(Agent self)
            {
                // The explicit cast throws InvalidCastException if the resolved value is not an
                // IList; a null value casts to null and is passed on as null.
                Agent.VectorAdd(
                    (System.Collections.IList)(this._param0.GetValueObject(self)),
                this._param1.GetValueObject(self));
            }

            /// <summary>
            /// Set only by Load; both are null before it runs.
            /// </summary>
            private IInstanceMember _param0;
            private IInstanceMember _param1;
        }

        /// <summary>
        /// Same pattern as the add adapter with a single argument, the list to clear.
        /// </summary>
        private class CMethod_behaviac_Agent_VectorClear : CAgentMethodVoidBase
        {
            public CMethod_behaviac_Agent_VectorClear()
            {
            }

            public CMethod_behaviac_Agent_VectorClear(CMethod_behaviac_Agent_VectorClear rhs) : base(rhs)
            {
            }

            public override IMethod Clone()
            {
                return new CMethod_behaviac_Agent_VectorClear(this);
            }

            /// <summary>
            /// Reads only paramStrs[0]; any further entries are ignored.
            /// </summary>
            public override void Load(string instance, string[] paramStrs)
            {
                this._instance = instance;

                this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
            }

            /// <summary>
            /// Resolves the list against self and casts it to IList before clearing.
            /// </summary>
            public override void Run(Agent self)
            {
                Agent.VectorClear(
                    (System.Collections.IList)(this._param0.GetValueObject(self)));
            }

            private IInstanceMember _param0;
        }

        /// <summary>
        /// Derives from CAgentMethodBase&lt;bool&gt;, so Run stores its answer in the inherited
        /// _returnValue rather than returning it.
        /// </summary>
        private class CMethod_behaviac_Agent_VectorContains : CAgentMethodBase<bool>
        {
            public CMethod_behaviac_Agent_VectorContains()
            {
            }

            public CMethod_behaviac_Agent_VectorContains(CMethod_behaviac_Agent_VectorContains rhs) : base(rhs)
            {
            }

            public override IMethod Clone()
            {
                return new CMethod_behaviac_Agent_VectorContains(this);
            }

            /// <summary>
            /// Parses two parameters like the add adapter, the list and the value to look for.
            /// </summary>
            public override void Load(string instance, string[] paramStrs)
            {
                this._instance = instance;

                this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
                this._param1 = AgentMeta.ParseProperty<object>(paramStrs[1]);
            }

            /// <summary>
            /// Writes Agent.VectorContains's result into _returnValue.value, where the caller reads
            /// it after Run.
            /// </summary>
            public override void Run(Agent self)
            {
                _returnValue.value = Agent.VectorContains(
                    (System.Collections.IList)(this._param0.GetValueObject(self)),
                this._param1.GetValueObject(self));
            }

            private IInstanceMember _param0;
            private IInstanceMember _param1;
        }

        /// <summary>
        /// Int-returning adapter; the count is written to the inherited _returnValue on each Run.
        /// </summary>
        private class CMethod_behaviac_Agent_VectorLength : CAgentMethodBase<int>
        {
            public CMethod_behaviac_Agent_VectorLength()
            {
            }

            public CMethod_behaviac_Agent_VectorLength(CMethod_behaviac_Agent_VectorLength rhs) : base(rhs)
            {
            }

            public override IMethod Clone()
            {
                return new CMethod_behaviac_Agent_VectorLength(this);
            }

            /// <summary>
            /// Reads only paramStrs[0], the list whose length is asked for.
            /// </summary>
            public override void Load(string instance, string[] paramStrs)
            {
                this._instance = instance;

                this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
            }

            public override void Run(Agent self)
            {
                // The IList cast rules are the same as in the other adapters.
                _returnValue.value = Agent.VectorLength(
                    (System.Collections.IList)(this._param0.GetValueObject(self)));
            }

            private IInstanceMember _param0;
        }

        /// <summary>
        /// Same shape as the add adapter but forwards to Agent.VectorRemove.
        /// </summary>
        private class CMethod_behaviac_Agent_VectorRemove : CAgentMethodVoidBase
        {
            public CMethod_behaviac_Agent_VectorRemove()
            {
            }

            public CMethod_behaviac_Agent_VectorRemove(CMethod_behaviac_Agent_VectorRemove rhs) : base(rhs)
            {
            }

            public override IMethod Clone()
            {
                return new CMethod_behaviac_Agent_VectorRemove(this);
            }

            /// <summary>
            /// Requires two parameter strings: the list and the value to remove.
            /// </summary>
            public override void Load(string instance, string[] paramStrs)
            {
                this._instance = instance;

                this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
                this._param1 = AgentMeta.ParseProperty<object>(paramStrs[1]);
            }

            /// <summary>
            /// Resolves both members against self on each call before forwarding them.
            /// </summary>
            public override void Run(Agent self)
            {
                // A resolved list that is not an IList makes the cast throw before VectorRemove is
                // reached.
                Agent.VectorRemove(
                    (System.Collections.IList)(this._param0.GetValueObject(self)),
                this._param1.GetValueObject(self));
            }

            private IInstanceMember _param0;
            private IInstanceMember _param1;
        }
    }
}
