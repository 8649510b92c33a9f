using UnityEngine;
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("AdvanceTargetCopycat")]
    /// 
    /// </summary>
    class BasicEffectChangeAllDisCopy: BasicEffectChangeAllDis
    {
        //效果类  1000
    }
}
