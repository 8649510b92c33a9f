/*
 * Changes one attribute through a buff. Init reads the attribute type from the first parameter.
 * ChangeAmount reports the second parameter as the change, or zero while the buff is frozen.
 */
namespace Battle
{
	internal class BasicEffectAtt : AbsBasicEffect, IBasicEffectAttr, IBasicEffect
	{
		public NetProtocal.e_attr_type AttrType
		{
			get
			{
				return this.attrType;
			}
		}

		public override void Init(int id, TDStruct.BasicEffect cfg, int[] paramss)
		{
			base.Init(id, cfg, paramss);
			this.attrType = (NetProtocal.e_attr_type)paramss [0];
		}

		public Fix64 ChangeAmount()
		{
			if (this.buff.IsFreezing())
			{
				return Fix64.Zero;
			}
			return new Fix64(this.paramss [1]);
		}

		public override void OnTurnStart(IBattleBuff buff)
		{
			// Expiry removal applies only to a three-parameter config whose third value is 1.
			if (this.paramss.Length == 3)
			{
				if (this.paramss [2] == 1)
				{
					if (buff.Turns <= 0)
					{
						Singleton<BattleBuffsControl>.instance.RemoveBuff(buff.Target.BattleID, buff);
					}
				}
			}
		}

		private NetProtocal.e_attr_type attrType;
	}
}
