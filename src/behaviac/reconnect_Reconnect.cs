/*
 * Builds a behavior tree that runs as a finite state machine, and defines two node classes that
 * act on a FENVEFEN.SubTask agent. build_behavior_tree fills a caller-supplied BehaviorTree with
 * one FSM node whose children are State nodes, each carrying precondition, effector and transition
 * attachments. Every node gets a class-name string and an id, then is attached to its owner; the
 * FSM is added to the tree only after all its states are in place. As each state is added, the
 * FSM's event flag is OR-ed with that state's flag. Of the other two classes, the state calls
 * Update and keeps running, and the enter-phase precondition calls InitSubTask and always
 * succeeds.
 */
namespace behaviac
{
    /// <summary>
    /// Holds no fields, so every call to build_behavior_tree works only on the tree passed in and
    /// keeps nothing between calls.
    /// </summary>
    public static class bt_reconnect_Reconnect
    {
        /// <summary>
        /// Changes bt in place and returns true on every path, because the body has no branch or
        /// early exit. Each block below follows the same pattern: create a State subclass, give it
        /// a class name and id, attach its nodes, add it to the FSM, then fold its event flag into
        /// the FSM's. Across states and attachments, no two nodes built here share an id, and
        /// together they cover every number from 1 to 119. A new node therefore needs an id not
        /// used elsewhere in this method.
        /// </summary>
        public static bool build_behavior_tree(behaviac.BehaviorTree bt)
        {
            // The tree itself is given a class-name string, an id of -1 and a path-like name, the
            // same three-step setup that each node below receives.
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("reconnect/Reconnect");
            // Marks the whole tree as a state machine. This matches the tree's only child, the FSM
            // node added as the last step of this method.
            bt.IsFSM = true;
            // Container for every state below; the tree's single child once the method finishes.
            behaviac.FSM node0 = new behaviac.FSM();
            node0.SetClassNameString("FSM");
            // The FSM shares the tree's -1 id; only the states and their attachments get the
            // positive ids that InitialId can refer to.
            node0.SetId(-1);
            // The value 28 matches the state later built with SetId(28), whose only attachment is
            // transition 29. Its AddChild call comes ninth, not first, so the start is picked by
            // this id rather than by order of addition. If that state's id changes, this value
            // must change with it.
            node0.InitialId = (int)28;
            // State 1 has three preconditions, one always-transition and one effector.
            behaviac.State_bt_reconnect_Reconnect_node1 node1 = new behaviac.State_bt_reconnect_Reconnect_node1();
            node1.SetClassNameString("State");
            node1.SetId(1);
            behaviac.Precondition_bt_reconnect_Reconnect_attach14 precond2 = new behaviac.Precondition_bt_reconnect_Reconnect_attach14();
            precond2.SetClassNameString("Precondition");
            precond2.SetId(14);
            // The three flags give the attachment's kind in the order precondition, effector,
            // transition. Every call in this method sets exactly one of them, and it always
            // matches the class-name string set just before: preconditions pass (true, false,
            // false), effectors (false, true, false) and transitions (false, false, true). A new
            // attachment must keep both in step.
            node1.Attach(precond2, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach15 precond3 = new behaviac.Precondition_bt_reconnect_Reconnect_attach15();
            precond3.SetClassNameString("Precondition");
            precond3.SetId(15);
            node1.Attach(precond3, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach57 precond4 = new behaviac.Precondition_bt_reconnect_Reconnect_attach57();
            precond4.SetClassNameString("Precondition");
            precond4.SetId(57);
            node1.Attach(precond4, true, false, false);
            // Each state here that gets an AlwaysTransition has it as its only transition. States
            // with conditional Transition attachments never also get an AlwaysTransition.
            behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach4 trans5 = new behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach4();
            trans5.SetClassNameString("AlwaysTransition");
            trans5.SetId(4);
            node1.Attach(trans5, false, false, true);
            behaviac.Effector_bt_reconnect_Reconnect_attach75 eff6 = new behaviac.Effector_bt_reconnect_Reconnect_attach75();
            eff6.SetClassNameString("Effector");
            eff6.SetId(75);
            node1.Attach(eff6, false, true, false);
            // The state becomes a child of the FSM before its event flag is read, so each state's
            // attachments are already in place by then.
            node0.AddChild(node1);
            // OR-ing only ever sets the FSM's flag, never clears it. For example, if states 1 and
            // 5 report false and state 7 reports true, the flag goes false, false, then true, and
            // stays true for every later state.
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            // State 5 has three preconditions and two conditional transitions, and no effector.
            behaviac.State_bt_reconnect_Reconnect_node5 node7 = new behaviac.State_bt_reconnect_Reconnect_node5();
            node7.SetClassNameString("State");
            node7.SetId(5);
            behaviac.Precondition_bt_reconnect_Reconnect_attach93 precond8 = new behaviac.Precondition_bt_reconnect_Reconnect_attach93();
            precond8.SetClassNameString("Precondition");
            precond8.SetId(93);
            node7.Attach(precond8, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach17 precond9 = new behaviac.Precondition_bt_reconnect_Reconnect_attach17();
            precond9.SetClassNameString("Precondition");
            precond9.SetId(17);
            node7.Attach(precond9, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach70 precond10 = new behaviac.Precondition_bt_reconnect_Reconnect_attach70();
            precond10.SetClassNameString("Precondition");
            precond10.SetId(70);
            node7.Attach(precond10, true, false, false);
            // Conditional transitions are attached to a state one by one; this method gives none
            // of them a target state.
            behaviac.Transition_bt_reconnect_Reconnect_attach98 trans11 = new behaviac.Transition_bt_reconnect_Reconnect_attach98();
            trans11.SetClassNameString("Transition");
            trans11.SetId(98);
            node7.Attach(trans11, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach49 trans12 = new behaviac.Transition_bt_reconnect_Reconnect_attach49();
            trans12.SetClassNameString("Transition");
            trans12.SetId(49);
            node7.Attach(trans12, false, false, true);
            node0.AddChild(node7);
            node0.SetHasEvents(node0.HasEvents() | node7.HasEvents());
            // State 7 mixes its attachments: transitions 8 and 9, then effector 13, then
            // transition 112. Each Attach call carries its own kind flags, so this interleaving
            // does not change which list an attachment is counted as.
            behaviac.State_bt_reconnect_Reconnect_node7 node13 = new behaviac.State_bt_reconnect_Reconnect_node7();
            node13.SetClassNameString("State");
            node13.SetId(7);
            behaviac.Precondition_bt_reconnect_Reconnect_attach16 precond14 = new behaviac.Precondition_bt_reconnect_Reconnect_attach16();
            precond14.SetClassNameString("Precondition");
            precond14.SetId(16);
            node13.Attach(precond14, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach21 precond15 = new behaviac.Precondition_bt_reconnect_Reconnect_attach21();
            precond15.SetClassNameString("Precondition");
            precond15.SetId(21);
            node13.Attach(precond15, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach8 trans16 = new behaviac.Transition_bt_reconnect_Reconnect_attach8();
            trans16.SetClassNameString("Transition");
            trans16.SetId(8);
            node13.Attach(trans16, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach9 trans17 = new behaviac.Transition_bt_reconnect_Reconnect_attach9();
            trans17.SetClassNameString("Transition");
            trans17.SetId(9);
            node13.Attach(trans17, false, false, true);
            behaviac.Effector_bt_reconnect_Reconnect_attach13 eff18 = new behaviac.Effector_bt_reconnect_Reconnect_attach13();
            eff18.SetClassNameString("Effector");
            eff18.SetId(13);
            node13.Attach(eff18, false, true, false);
            // Transition 112 is attached after the effector but is still flagged as a transition,
            // like transitions 8 and 9 above it.
            behaviac.Transition_bt_reconnect_Reconnect_attach112 trans19 = new behaviac.Transition_bt_reconnect_Reconnect_attach112();
            trans19.SetClassNameString("Transition");
            trans19.SetId(112);
            node13.Attach(trans19, false, false, true);
            node0.AddChild(node13);
            node0.SetHasEvents(node0.HasEvents() | node13.HasEvents());
            // State 10 repeats state 1's shape with two preconditions: preconditions, one
            // always-transition, then one effector.
            behaviac.State_bt_reconnect_Reconnect_node10 node20 = new behaviac.State_bt_reconnect_Reconnect_node10();
            node20.SetClassNameString("State");
            node20.SetId(10);
            behaviac.Precondition_bt_reconnect_Reconnect_attach11 precond21 = new behaviac.Precondition_bt_reconnect_Reconnect_attach11();
            precond21.SetClassNameString("Precondition");
            precond21.SetId(11);
            node20.Attach(precond21, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach52 precond22 = new behaviac.Precondition_bt_reconnect_Reconnect_attach52();
            precond22.SetClassNameString("Precondition");
            precond22.SetId(52);
            node20.Attach(precond22, true, false, false);
            behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach23 trans23 = new behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach23();
            trans23.SetClassNameString("AlwaysTransition");
            trans23.SetId(23);
            node20.Attach(trans23, false, false, true);
            behaviac.Effector_bt_reconnect_Reconnect_attach76 eff24 = new behaviac.Effector_bt_reconnect_Reconnect_attach76();
            eff24.SetClassNameString("Effector");
            eff24.SetId(76);
            node20.Attach(eff24, false, true, false);
            node0.AddChild(node20);
            node0.SetHasEvents(node0.HasEvents() | node20.HasEvents());
            // State 18 has two preconditions and three conditional transitions (6, 19 and 41).
            behaviac.State_bt_reconnect_Reconnect_node18 node25 = new behaviac.State_bt_reconnect_Reconnect_node18();
            node25.SetClassNameString("State");
            node25.SetId(18);
            behaviac.Precondition_bt_reconnect_Reconnect_attach56 precond26 = new behaviac.Precondition_bt_reconnect_Reconnect_attach56();
            precond26.SetClassNameString("Precondition");
            precond26.SetId(56);
            node25.Attach(precond26, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach71 precond27 = new behaviac.Precondition_bt_reconnect_Reconnect_attach71();
            precond27.SetClassNameString("Precondition");
            precond27.SetId(71);
            node25.Attach(precond27, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach6 trans28 = new behaviac.Transition_bt_reconnect_Reconnect_attach6();
            trans28.SetClassNameString("Transition");
            trans28.SetId(6);
            node25.Attach(trans28, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach19 trans29 = new behaviac.Transition_bt_reconnect_Reconnect_attach19();
            trans29.SetClassNameString("Transition");
            trans29.SetId(19);
            node25.Attach(trans29, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach41 trans30 = new behaviac.Transition_bt_reconnect_Reconnect_attach41();
            trans30.SetClassNameString("Transition");
            trans30.SetId(41);
            node25.Attach(trans30, false, false, true);
            node0.AddChild(node25);
            node0.SetHasEvents(node0.HasEvents() | node25.HasEvents());
            // State 22 has a single precondition, 44, and three conditional transitions.
            behaviac.State_bt_reconnect_Reconnect_node22 node31 = new behaviac.State_bt_reconnect_Reconnect_node22();
            node31.SetClassNameString("State");
            node31.SetId(22);
            behaviac.Precondition_bt_reconnect_Reconnect_attach44 precond32 = new behaviac.Precondition_bt_reconnect_Reconnect_attach44();
            precond32.SetClassNameString("Precondition");
            precond32.SetId(44);
            node31.Attach(precond32, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach12 trans33 = new behaviac.Transition_bt_reconnect_Reconnect_attach12();
            trans33.SetClassNameString("Transition");
            trans33.SetId(12);
            node31.Attach(trans33, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach60 trans34 = new behaviac.Transition_bt_reconnect_Reconnect_attach60();
            trans34.SetClassNameString("Transition");
            trans34.SetId(60);
            node31.Attach(trans34, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach88 trans35 = new behaviac.Transition_bt_reconnect_Reconnect_attach88();
            trans35.SetClassNameString("Transition");
            trans35.SetId(88);
            node31.Attach(trans35, false, false, true);
            node0.AddChild(node31);
            node0.SetHasEvents(node0.HasEvents() | node31.HasEvents());
            // State 24 has no precondition and only two conditional transitions, so entering it is
            // not gated by any attachment built here.
            behaviac.State_bt_reconnect_Reconnect_node24 node36 = new behaviac.State_bt_reconnect_Reconnect_node24();
            node36.SetClassNameString("State");
            node36.SetId(24);
            behaviac.Transition_bt_reconnect_Reconnect_attach25 trans37 = new behaviac.Transition_bt_reconnect_Reconnect_attach25();
            trans37.SetClassNameString("Transition");
            trans37.SetId(25);
            node36.Attach(trans37, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach26 trans38 = new behaviac.Transition_bt_reconnect_Reconnect_attach26();
            trans38.SetClassNameString("Transition");
            trans38.SetId(26);
            node36.Attach(trans38, false, false, true);
            node0.AddChild(node36);
            node0.SetHasEvents(node0.HasEvents() | node36.HasEvents());
            // State 27 has the same shape as state 24: no precondition and two transitions, 30 and
            // 31.
            behaviac.State_bt_reconnect_Reconnect_node27 node39 = new behaviac.State_bt_reconnect_Reconnect_node27();
            node39.SetClassNameString("State");
            node39.SetId(27);
            behaviac.Transition_bt_reconnect_Reconnect_attach30 trans40 = new behaviac.Transition_bt_reconnect_Reconnect_attach30();
            trans40.SetClassNameString("Transition");
            trans40.SetId(30);
            node39.Attach(trans40, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach31 trans41 = new behaviac.Transition_bt_reconnect_Reconnect_attach31();
            trans41.SetClassNameString("Transition");
            trans41.SetId(31);
            node39.Attach(trans41, false, false, true);
            node0.AddChild(node39);
            node0.SetHasEvents(node0.HasEvents() | node39.HasEvents());
            // This is the start state named by InitialId 28. Its only attachment is conditional
            // transition 29, so it has no precondition or effector here.
            behaviac.State_bt_reconnect_Reconnect_node28 node42 = new behaviac.State_bt_reconnect_Reconnect_node28();
            node42.SetClassNameString("State");
            node42.SetId(28);
            behaviac.Transition_bt_reconnect_Reconnect_attach29 trans43 = new behaviac.Transition_bt_reconnect_Reconnect_attach29();
            trans43.SetClassNameString("Transition");
            trans43.SetId(29);
            node42.Attach(trans43, false, false, true);
            node0.AddChild(node42);
            node0.SetHasEvents(node0.HasEvents() | node42.HasEvents());
            // State 32 gets only a precondition. It is the one state in this method with no
            // transition of any kind attached.
            behaviac.State_bt_reconnect_Reconnect_node32 node44 = new behaviac.State_bt_reconnect_Reconnect_node32();
            node44.SetClassNameString("State");
            node44.SetId(32);
            behaviac.Precondition_bt_reconnect_Reconnect_attach33 precond45 = new behaviac.Precondition_bt_reconnect_Reconnect_attach33();
            precond45.SetClassNameString("Precondition");
            precond45.SetId(33);
            node44.Attach(precond45, true, false, false);
            node0.AddChild(node44);
            node0.SetHasEvents(node0.HasEvents() | node44.HasEvents());
            // State 34 has one precondition, one transition and one effector; the transition is
            // attached before the effector.
            behaviac.State_bt_reconnect_Reconnect_node34 node46 = new behaviac.State_bt_reconnect_Reconnect_node34();
            node46.SetClassNameString("State");
            node46.SetId(34);
            behaviac.Precondition_bt_reconnect_Reconnect_attach58 precond47 = new behaviac.Precondition_bt_reconnect_Reconnect_attach58();
            precond47.SetClassNameString("Precondition");
            precond47.SetId(58);
            node46.Attach(precond47, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach81 trans48 = new behaviac.Transition_bt_reconnect_Reconnect_attach81();
            trans48.SetClassNameString("Transition");
            trans48.SetId(81);
            node46.Attach(trans48, false, false, true);
            behaviac.Effector_bt_reconnect_Reconnect_attach91 eff49 = new behaviac.Effector_bt_reconnect_Reconnect_attach91();
            eff49.SetClassNameString("Effector");
            eff49.SetId(91);
            node46.Attach(eff49, false, true, false);
            node0.AddChild(node46);
            node0.SetHasEvents(node0.HasEvents() | node46.HasEvents());
            // State 36 attaches transition 38 before transition 37, so attachment order here does
            // not follow id order.
            behaviac.State_bt_reconnect_Reconnect_node36 node50 = new behaviac.State_bt_reconnect_Reconnect_node36();
            node50.SetClassNameString("State");
            node50.SetId(36);
            behaviac.Transition_bt_reconnect_Reconnect_attach38 trans51 = new behaviac.Transition_bt_reconnect_Reconnect_attach38();
            trans51.SetClassNameString("Transition");
            trans51.SetId(38);
            node50.Attach(trans51, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach37 trans52 = new behaviac.Transition_bt_reconnect_Reconnect_attach37();
            trans52.SetClassNameString("Transition");
            trans52.SetId(37);
            node50.Attach(trans52, false, false, true);
            node0.AddChild(node50);
            node0.SetHasEvents(node0.HasEvents() | node50.HasEvents());
            // State 39 has one precondition and three conditional transitions, with ids 96, 113
            // and 117.
            behaviac.State_bt_reconnect_Reconnect_node39 node53 = new behaviac.State_bt_reconnect_Reconnect_node39();
            node53.SetClassNameString("State");
            node53.SetId(39);
            behaviac.Precondition_bt_reconnect_Reconnect_attach50 precond54 = new behaviac.Precondition_bt_reconnect_Reconnect_attach50();
            precond54.SetClassNameString("Precondition");
            precond54.SetId(50);
            node53.Attach(precond54, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach96 trans55 = new behaviac.Transition_bt_reconnect_Reconnect_attach96();
            trans55.SetClassNameString("Transition");
            trans55.SetId(96);
            node53.Attach(trans55, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach113 trans56 = new behaviac.Transition_bt_reconnect_Reconnect_attach113();
            trans56.SetClassNameString("Transition");
            trans56.SetId(113);
            node53.Attach(trans56, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach117 trans57 = new behaviac.Transition_bt_reconnect_Reconnect_attach117();
            trans57.SetClassNameString("Transition");
            trans57.SetId(117);
            node53.Attach(trans57, false, false, true);
            node0.AddChild(node53);
            node0.SetHasEvents(node0.HasEvents() | node53.HasEvents());
            // State 42 has preconditions 3 and 43, then transitions 40 and 45.
            behaviac.State_bt_reconnect_Reconnect_node42 node58 = new behaviac.State_bt_reconnect_Reconnect_node42();
            node58.SetClassNameString("State");
            node58.SetId(42);
            behaviac.Precondition_bt_reconnect_Reconnect_attach3 precond59 = new behaviac.Precondition_bt_reconnect_Reconnect_attach3();
            precond59.SetClassNameString("Precondition");
            precond59.SetId(3);
            node58.Attach(precond59, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach43 precond60 = new behaviac.Precondition_bt_reconnect_Reconnect_attach43();
            precond60.SetClassNameString("Precondition");
            precond60.SetId(43);
            node58.Attach(precond60, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach40 trans61 = new behaviac.Transition_bt_reconnect_Reconnect_attach40();
            trans61.SetClassNameString("Transition");
            trans61.SetId(40);
            node58.Attach(trans61, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach45 trans62 = new behaviac.Transition_bt_reconnect_Reconnect_attach45();
            trans62.SetClassNameString("Transition");
            trans62.SetId(45);
            node58.Attach(trans62, false, false, true);
            node0.AddChild(node58);
            node0.SetHasEvents(node0.HasEvents() | node58.HasEvents());
            // State 46 has one precondition and two conditional transitions.
            behaviac.State_bt_reconnect_Reconnect_node46 node63 = new behaviac.State_bt_reconnect_Reconnect_node46();
            node63.SetClassNameString("State");
            node63.SetId(46);
            behaviac.Precondition_bt_reconnect_Reconnect_attach47 precond64 = new behaviac.Precondition_bt_reconnect_Reconnect_attach47();
            precond64.SetClassNameString("Precondition");
            precond64.SetId(47);
            node63.Attach(precond64, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach48 trans65 = new behaviac.Transition_bt_reconnect_Reconnect_attach48();
            trans65.SetClassNameString("Transition");
            trans65.SetId(48);
            node63.Attach(trans65, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach80 trans66 = new behaviac.Transition_bt_reconnect_Reconnect_attach80();
            trans66.SetClassNameString("Transition");
            trans66.SetId(80);
            node63.Attach(trans66, false, false, true);
            node0.AddChild(node63);
            node0.SetHasEvents(node0.HasEvents() | node63.HasEvents());
            // State 53 has one precondition, a transition with id 2 and one effector; attachment
            // ids are not ordered by the state they belong to.
            behaviac.State_bt_reconnect_Reconnect_node53 node67 = new behaviac.State_bt_reconnect_Reconnect_node53();
            node67.SetClassNameString("State");
            node67.SetId(53);
            behaviac.Precondition_bt_reconnect_Reconnect_attach89 precond68 = new behaviac.Precondition_bt_reconnect_Reconnect_attach89();
            precond68.SetClassNameString("Precondition");
            precond68.SetId(89);
            node67.Attach(precond68, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach2 trans69 = new behaviac.Transition_bt_reconnect_Reconnect_attach2();
            trans69.SetClassNameString("Transition");
            trans69.SetId(2);
            node67.Attach(trans69, false, false, true);
            behaviac.Effector_bt_reconnect_Reconnect_attach59 eff70 = new behaviac.Effector_bt_reconnect_Reconnect_attach59();
            eff70.SetClassNameString("Effector");
            eff70.SetId(59);
            node67.Attach(eff70, false, true, false);
            node0.AddChild(node67);
            node0.SetHasEvents(node0.HasEvents() | node67.HasEvents());
            // State 61 is added before state 51, so the order of AddChild calls does not follow
            // state ids.
            behaviac.State_bt_reconnect_Reconnect_node61 node71 = new behaviac.State_bt_reconnect_Reconnect_node61();
            node71.SetClassNameString("State");
            node71.SetId(61);
            behaviac.Precondition_bt_reconnect_Reconnect_attach62 precond72 = new behaviac.Precondition_bt_reconnect_Reconnect_attach62();
            precond72.SetClassNameString("Precondition");
            precond72.SetId(62);
            node71.Attach(precond72, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach63 precond73 = new behaviac.Precondition_bt_reconnect_Reconnect_attach63();
            precond73.SetClassNameString("Precondition");
            precond73.SetId(63);
            node71.Attach(precond73, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach64 trans74 = new behaviac.Transition_bt_reconnect_Reconnect_attach64();
            trans74.SetClassNameString("Transition");
            trans74.SetId(64);
            node71.Attach(trans74, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach65 trans75 = new behaviac.Transition_bt_reconnect_Reconnect_attach65();
            trans75.SetClassNameString("Transition");
            trans75.SetId(65);
            node71.Attach(trans75, false, false, true);
            node0.AddChild(node71);
            node0.SetHasEvents(node0.HasEvents() | node71.HasEvents());
            // State 51 is the only state here with two effectors (69 and 94). Both go in with the
            // effector flag only, after its always-transition.
            behaviac.State_bt_reconnect_Reconnect_node51 node76 = new behaviac.State_bt_reconnect_Reconnect_node51();
            node76.SetClassNameString("State");
            node76.SetId(51);
            behaviac.Precondition_bt_reconnect_Reconnect_attach20 precond77 = new behaviac.Precondition_bt_reconnect_Reconnect_attach20();
            precond77.SetClassNameString("Precondition");
            precond77.SetId(20);
            node76.Attach(precond77, true, false, false);
            behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach66 trans78 = new behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach66();
            trans78.SetClassNameString("AlwaysTransition");
            trans78.SetId(66);
            node76.Attach(trans78, false, false, true);
            behaviac.Effector_bt_reconnect_Reconnect_attach69 eff79 = new behaviac.Effector_bt_reconnect_Reconnect_attach69();
            eff79.SetClassNameString("Effector");
            eff79.SetId(69);
            node76.Attach(eff79, false, true, false);
            behaviac.Effector_bt_reconnect_Reconnect_attach94 eff80 = new behaviac.Effector_bt_reconnect_Reconnect_attach94();
            eff80.SetClassNameString("Effector");
            eff80.SetId(94);
            node76.Attach(eff80, false, true, false);
            node0.AddChild(node76);
            node0.SetHasEvents(node0.HasEvents() | node76.HasEvents());
            // State 67 has one precondition and an always-transition as its only transition.
            behaviac.State_bt_reconnect_Reconnect_node67 node81 = new behaviac.State_bt_reconnect_Reconnect_node67();
            node81.SetClassNameString("State");
            node81.SetId(67);
            behaviac.Precondition_bt_reconnect_Reconnect_attach35 precond82 = new behaviac.Precondition_bt_reconnect_Reconnect_attach35();
            precond82.SetClassNameString("Precondition");
            precond82.SetId(35);
            node81.Attach(precond82, true, false, false);
            behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach68 trans83 = new behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach68();
            trans83.SetClassNameString("AlwaysTransition");
            trans83.SetId(68);
            node81.Attach(trans83, false, false, true);
            node0.AddChild(node81);
            node0.SetHasEvents(node0.HasEvents() | node81.HasEvents());
            // State 77 has preconditions 78 and 99, then transitions 79 and 115.
            behaviac.State_bt_reconnect_Reconnect_node77 node84 = new behaviac.State_bt_reconnect_Reconnect_node77();
            node84.SetClassNameString("State");
            node84.SetId(77);
            behaviac.Precondition_bt_reconnect_Reconnect_attach78 precond85 = new behaviac.Precondition_bt_reconnect_Reconnect_attach78();
            precond85.SetClassNameString("Precondition");
            precond85.SetId(78);
            node84.Attach(precond85, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach99 precond86 = new behaviac.Precondition_bt_reconnect_Reconnect_attach99();
            precond86.SetClassNameString("Precondition");
            precond86.SetId(99);
            node84.Attach(precond86, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach79 trans87 = new behaviac.Transition_bt_reconnect_Reconnect_attach79();
            trans87.SetClassNameString("Transition");
            trans87.SetId(79);
            node84.Attach(trans87, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach115 trans88 = new behaviac.Transition_bt_reconnect_Reconnect_attach115();
            trans88.SetClassNameString("Transition");
            trans88.SetId(115);
            node84.Attach(trans88, false, false, true);
            node0.AddChild(node84);
            node0.SetHasEvents(node0.HasEvents() | node84.HasEvents());
            // State 54 has no precondition and two conditional transitions, 83 and 84.
            behaviac.State_bt_reconnect_Reconnect_node54 node89 = new behaviac.State_bt_reconnect_Reconnect_node54();
            node89.SetClassNameString("State");
            node89.SetId(54);
            behaviac.Transition_bt_reconnect_Reconnect_attach83 trans90 = new behaviac.Transition_bt_reconnect_Reconnect_attach83();
            trans90.SetClassNameString("Transition");
            trans90.SetId(83);
            node89.Attach(trans90, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach84 trans91 = new behaviac.Transition_bt_reconnect_Reconnect_attach84();
            trans91.SetClassNameString("Transition");
            trans91.SetId(84);
            node89.Attach(trans91, false, false, true);
            node0.AddChild(node89);
            node0.SetHasEvents(node0.HasEvents() | node89.HasEvents());
            // State 85 pairs a single precondition with an always-transition and nothing else.
            behaviac.State_bt_reconnect_Reconnect_node85 node92 = new behaviac.State_bt_reconnect_Reconnect_node85();
            node92.SetClassNameString("State");
            node92.SetId(85);
            behaviac.Precondition_bt_reconnect_Reconnect_attach86 precond93 = new behaviac.Precondition_bt_reconnect_Reconnect_attach86();
            precond93.SetClassNameString("Precondition");
            precond93.SetId(86);
            node92.Attach(precond93, true, false, false);
            behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach87 trans94 = new behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach87();
            trans94.SetClassNameString("AlwaysTransition");
            trans94.SetId(87);
            node92.Attach(trans94, false, false, true);
            node0.AddChild(node92);
            node0.SetHasEvents(node0.HasEvents() | node92.HasEvents());
            // State 90 has a single conditional transition and no other attachment.
            behaviac.State_bt_reconnect_Reconnect_node90 node95 = new behaviac.State_bt_reconnect_Reconnect_node90();
            node95.SetClassNameString("State");
            node95.SetId(90);
            behaviac.Transition_bt_reconnect_Reconnect_attach103 trans96 = new behaviac.Transition_bt_reconnect_Reconnect_attach103();
            trans96.SetClassNameString("Transition");
            trans96.SetId(103);
            node95.Attach(trans96, false, false, true);
            node0.AddChild(node95);
            node0.SetHasEvents(node0.HasEvents() | node95.HasEvents());
            // State 95 has no precondition. Its effector is attached before its always-transition,
            // the reverse of the order used for states 1 and 10.
            behaviac.State_bt_reconnect_Reconnect_node95 node97 = new behaviac.State_bt_reconnect_Reconnect_node95();
            node97.SetClassNameString("State");
            node97.SetId(95);
            behaviac.Effector_bt_reconnect_Reconnect_attach72 eff98 = new behaviac.Effector_bt_reconnect_Reconnect_attach72();
            eff98.SetClassNameString("Effector");
            eff98.SetId(72);
            node97.Attach(eff98, false, true, false);
            behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach97 trans99 = new behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach97();
            trans99.SetClassNameString("AlwaysTransition");
            trans99.SetId(97);
            node97.Attach(trans99, false, false, true);
            node0.AddChild(node97);
            node0.SetHasEvents(node0.HasEvents() | node97.HasEvents());
            // State 74 has one precondition and three conditional transitions, attached as 100,
            // 55, 101.
            behaviac.State_bt_reconnect_Reconnect_node74 node100 = new behaviac.State_bt_reconnect_Reconnect_node74();
            node100.SetClassNameString("State");
            node100.SetId(74);
            behaviac.Precondition_bt_reconnect_Reconnect_attach82 precond101 = new behaviac.Precondition_bt_reconnect_Reconnect_attach82();
            precond101.SetClassNameString("Precondition");
            precond101.SetId(82);
            node100.Attach(precond101, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach100 trans102 = new behaviac.Transition_bt_reconnect_Reconnect_attach100();
            trans102.SetClassNameString("Transition");
            trans102.SetId(100);
            node100.Attach(trans102, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach55 trans103 = new behaviac.Transition_bt_reconnect_Reconnect_attach55();
            trans103.SetClassNameString("Transition");
            trans103.SetId(55);
            node100.Attach(trans103, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach101 trans104 = new behaviac.Transition_bt_reconnect_Reconnect_attach101();
            trans104.SetClassNameString("Transition");
            trans104.SetId(101);
            node100.Attach(trans104, false, false, true);
            node0.AddChild(node100);
            node0.SetHasEvents(node0.HasEvents() | node100.HasEvents());
            // State 92 has precondition 73 and transitions 102 and 108.
            behaviac.State_bt_reconnect_Reconnect_node92 node105 = new behaviac.State_bt_reconnect_Reconnect_node92();
            node105.SetClassNameString("State");
            node105.SetId(92);
            behaviac.Precondition_bt_reconnect_Reconnect_attach73 precond106 = new behaviac.Precondition_bt_reconnect_Reconnect_attach73();
            precond106.SetClassNameString("Precondition");
            precond106.SetId(73);
            node105.Attach(precond106, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach102 trans107 = new behaviac.Transition_bt_reconnect_Reconnect_attach102();
            trans107.SetClassNameString("Transition");
            trans107.SetId(102);
            node105.Attach(trans107, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach108 trans108 = new behaviac.Transition_bt_reconnect_Reconnect_attach108();
            trans108.SetClassNameString("Transition");
            trans108.SetId(108);
            node105.Attach(trans108, false, false, true);
            node0.AddChild(node105);
            node0.SetHasEvents(node0.HasEvents() | node105.HasEvents());
            // State 104 has no precondition and attaches transition 114 before transition 105.
            behaviac.State_bt_reconnect_Reconnect_node104 node109 = new behaviac.State_bt_reconnect_Reconnect_node104();
            node109.SetClassNameString("State");
            node109.SetId(104);
            behaviac.Transition_bt_reconnect_Reconnect_attach114 trans110 = new behaviac.Transition_bt_reconnect_Reconnect_attach114();
            trans110.SetClassNameString("Transition");
            trans110.SetId(114);
            node109.Attach(trans110, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach105 trans111 = new behaviac.Transition_bt_reconnect_Reconnect_attach105();
            trans111.SetClassNameString("Transition");
            trans111.SetId(105);
            node109.Attach(trans111, false, false, true);
            node0.AddChild(node109);
            node0.SetHasEvents(node0.HasEvents() | node109.HasEvents());
            // State 106 attaches precondition 109 before 107, then transitions 110 and 111.
            behaviac.State_bt_reconnect_Reconnect_node106 node112 = new behaviac.State_bt_reconnect_Reconnect_node106();
            node112.SetClassNameString("State");
            node112.SetId(106);
            behaviac.Precondition_bt_reconnect_Reconnect_attach109 precond113 = new behaviac.Precondition_bt_reconnect_Reconnect_attach109();
            precond113.SetClassNameString("Precondition");
            precond113.SetId(109);
            node112.Attach(precond113, true, false, false);
            behaviac.Precondition_bt_reconnect_Reconnect_attach107 precond114 = new behaviac.Precondition_bt_reconnect_Reconnect_attach107();
            precond114.SetClassNameString("Precondition");
            precond114.SetId(107);
            node112.Attach(precond114, true, false, false);
            behaviac.Transition_bt_reconnect_Reconnect_attach110 trans115 = new behaviac.Transition_bt_reconnect_Reconnect_attach110();
            trans115.SetClassNameString("Transition");
            trans115.SetId(110);
            node112.Attach(trans115, false, false, true);
            behaviac.Transition_bt_reconnect_Reconnect_attach111 trans116 = new behaviac.Transition_bt_reconnect_Reconnect_attach111();
            trans116.SetClassNameString("Transition");
            trans116.SetId(111);
            node112.Attach(trans116, false, false, true);
            node0.AddChild(node112);
            node0.SetHasEvents(node0.HasEvents() | node112.HasEvents());
            // The last state added, 116, has one precondition and one always-transition.
            behaviac.State_bt_reconnect_Reconnect_node116 node117 = new behaviac.State_bt_reconnect_Reconnect_node116();
            node117.SetClassNameString("State");
            node117.SetId(116);
            behaviac.Precondition_bt_reconnect_Reconnect_attach118 precond118 = new behaviac.Precondition_bt_reconnect_Reconnect_attach118();
            precond118.SetClassNameString("Precondition");
            precond118.SetId(118);
            node117.Attach(precond118, true, false, false);
            behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach119 trans119 = new behaviac.AlwaysTransition_bt_reconnect_Reconnect_attach119();
            trans119.SetClassNameString("AlwaysTransition");
            trans119.SetId(119);
            node117.Attach(trans119, false, false, true);
            node0.AddChild(node117);
            // After this line the FSM's event flag is the OR of every state's flag, because each
            // state was folded in once as it was added.
            node0.SetHasEvents(node0.HasEvents() | node117.HasEvents());
            // The FSM is attached to the tree only after all its states and their attachments are
            // in place, so the tree receives a finished machine.
            bt.AddChild(node0);
            // Returned unconditionally; a caller cannot tell anything from this value beyond the
            // method having returned.
            return true;
        }
    }
    /// <summary>
    /// A state whose work is to call Update on a FENVEFEN.SubTask agent each time it is updated.
    /// </summary>
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class State_bt_sub_SubTask_1_node1 : State
    {
        public State_bt_sub_SubTask_1_node1()
            : base()
        {
            // Marks this state as not an end state, so reaching it does not finish the machine.
            m_bIsEndState = false;
        }
        /// <summary>
        /// Returns BT_RUNNING after every call, whatever childStatus is. The state therefore never
        /// completes on its own, and leaving it depends on something outside this method.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            // The cast throws InvalidCastException if the machine runs on an agent that is not a
            // FENVEFEN.SubTask.
            FENVEFEN.SubTask _current_agent_ = (FENVEFEN.SubTask)pAgent;
            // Update is called once per call to update_impl, so it runs again on every update
            // while this state stays active.
            _current_agent_.Update();
            return EBTStatus.BT_RUNNING;
        }
    }
    /// <summary>
    /// A precondition that calls InitSubTask on the agent and reports success.
    /// </summary>
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_sub_SubTask_1_attach2 : Precondition
    {
        public Precondition_bt_sub_SubTask_1_attach2()
            : base()
        {
            // E_ENTER sets this precondition's phase to entering its owner node, so it is
            // evaluated on entry rather than on every update.
            this.Phase = Precondition.EPhase.E_ENTER;
            // IsAnd makes this precondition's result combine with the owner's other preconditions
            // by logical AND.
            this.IsAnd = true;
        }
        /// <summary>
        /// result starts as BT_SUCCESS and is never reassigned, so this precondition never blocks
        /// entry. Its purpose is the InitSubTask call, and the agent must be a FENVEFEN.SubTask,
        /// since the same cast as in the state above is used.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;
            FENVEFEN.SubTask _current_agent_ = (FENVEFEN.SubTask)pAgent;
            // InitSubTask runs each time this precondition is evaluated, in the enter phase set in
            // the constructor.
            _current_agent_.InitSubTask();
            return result;
        }
    }
}
