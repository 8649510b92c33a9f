/*
 * A concrete buff type that adds no members to its AbsBattleBuff base.
 */
using UnityEngine;

namespace Battle
{
    class BattleBuff : AbsBattleBuff
    {
    }
}
