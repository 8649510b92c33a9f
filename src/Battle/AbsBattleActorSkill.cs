/*
 * Base class for skill releases that keeps the shared lookup from move-location type to
 * destination strategy, gives each instance a sequential id, and offers helpers for facing,
 * move-animation parsing, hiding actors and running coroutines. Subclasses override ReleaseSkill
 * or ForceSkill. They must fill the coroutine and enumerator lists before StartCoroutine or
 * Destory touch them, because this class never creates those lists.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

namespace Battle
{
    abstract class AbsBattleActorSkill : IBattleSkill
    {

        /// <summary>
        /// Static table shared by every skill and by BattleSkillControl.GetBulletDestination; a
        /// type with no entry makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<SkillMoveLocationType, IBattleSkillLocation> SkillLocationFuns;

        /// <summary>
        /// Counter behind the per-instance id; the static constructor sets it to 0, so the first
        /// instance gets id 0, the next 1, and so on.
        /// </summary>
        private static int releaseId;

        private int id;
        protected VOSkill voSkill;
        /// <summary>
        /// Releaser should never be used after this function returns
        /// If you need some data about releaser,use some local member to store it
        /// </summary>
        /// <returns>skill coroutine</returns>
        public virtual IEnumerator ReleaseSkill(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            // The base release has no coroutine; subclasses supply the real sequence.
            return null;
        }

        public virtual void ForceSkill(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
        }
        public bool IsHurtComplete { get; protected set; }

        public List<Coroutine> Coroutines { get; protected set; }
        public List<IEnumerator> EnumeratorBullets { get; protected set; }
        public List<IEnumerator> EnumeratorHurts { get; protected set; }
        public List<IEnumerator> EnumeratorOthers { get; protected set; }
        public IEnumerator EnumeratorSkillTarget { get; protected set; }

        public AbsBattleActorSkill()
        {
            id = releaseId++;
        }

        static AbsBattleActorSkill()
        {
            SkillLocationFuns = new Dictionary<SkillMoveLocationType, IBattleSkillLocation>()
            {
                 {SkillMoveLocationType.Front, new BattleLocationFront()},
                 {SkillMoveLocationType.Center, new BattleLocationCenter()},
                  {SkillMoveLocationType.Origin,new BattleLocationOrigin()},
                  {SkillMoveLocationType.Target,new BattleLocationTarget()},
                   {SkillMoveLocationType.Some,new BattleLocationSome()},
                   {SkillMoveLocationType.LeftRightCenter,new BattleLocationLeftRightCenter()},


            };
            releaseId = 0;
        }

        protected void FaceToLocation(VOSkill voSkill, IBattleActor releaser, Vector3 location)
        {
            // A Face_location of zero or less turns facing off for this skill.
            if (voSkill.cfgSkillEx.Face_location <= 0)
            {
                return;
            }

            // Moving to the releaser's own start position needs no turn; Unity's Vector3 equality
            // is approximate, so near-equal points also skip.
            if (location == releaser.VOBattleActor.orgPos)
            {
                return;
            }

            releaser.FaceTo(location);
        }

        protected void FaceBack(VOSkill voSkill, IBattleActor releaser)
        {
            if (voSkill.cfgSkillEx.Face_location <= 0)
            {
                return;
            }
            releaser.FaceBack();
        }

        /// <summary>
        /// Splits a comma list and trims each entry, so "a, b ,c" becomes ["a","b","c"]; null gives
        /// null and "" gives one empty entry.
        /// </summary>
        protected string[] GetSkillMoveFAnims(string moveAnims)
        {
            if (moveAnims != null)
            {
                string[] moveAnimStrs = moveAnims.Split(',');
                for (int i = 0; i < moveAnimStrs.Length; i++)
                {
                    moveAnimStrs[i] = moveAnimStrs[i].Trim();
                }
                return moveAnimStrs;
            }
            return null;
        }

        /// <summary>
        /// Hides the actor root and the HP bar UI together; ShowAllActors restores both and should
        /// be paired with it.
        /// </summary>
        protected void HideAllActors()
        {
            Singleton<BattleActorControl>.instance.BattleActorsRoot.SetActive(false);
            Singleton<BattleUIControl>.instance.ShowUIBattleBlood(false);
        }

        protected void ShowAllActors()
        {
            Singleton<BattleActorControl>.instance.BattleActorsRoot.SetActive(true);
            Singleton<BattleUIControl>.instance.ShowUIBattleBlood(true);
        }

        /// <summary>
        /// Runs the enumerator through the BattleCoroutControl singleton and keeps the handle in
        /// Coroutines; with isAddToOther the enumerator is also recorded in EnumeratorOthers.
        /// </summary>
        protected void StartCoroutine(IEnumerator enumerator, bool isAddToOther = false)
        {
            if (isAddToOther)
            {
                EnumeratorOthers.Add(enumerator);
            }
            Coroutine crt = Singleton<BattleCoroutControl>.instance.Start(enumerator);
            Coroutines.Add(crt);
        }

        /// <summary>
        /// Clears and then nulls the lists, so a second call throws NullReferenceException;
        /// Coroutines is left as it is.
        /// </summary>
        public void Destory()
        {
            voSkill = null;
            EnumeratorBullets.Clear();
            EnumeratorBullets = null;
            EnumeratorHurts.Clear();
            EnumeratorHurts = null;
            EnumeratorOthers.Clear();
            EnumeratorOthers = null;
            EnumeratorSkillTarget = null;
        }
    }
}
