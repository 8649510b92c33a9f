/*
 * Fixed-point snapshot of an actor's base attributes for battle maths. The constructor converts
 * each stat of the given BaseAttribInfo to Fix64 once. The virtual getters return those copies, so
 * later changes to the source object are not seen, except that setting curHp writes back into it.
 */
using Assets.Game.Proxy.Player;
using Battle;
using UnityEngine;


namespace Battle
{
	public class BattleAttribInfo
	{
		/// <summary>
		/// Only current HP has a setter; it updates both the Fix64 copy and the source object.
		/// </summary>
		public Fix64 curHp {
			get
			{
				return this._curHp;
			}
			set
			{
				// The source receives the value converted to int, while the Fix64 copy keeps the
				// exact value.
				this.attr.curHp = (int)value;
				this._curHp = value;
			}
		}

		/// <summary>
		/// Each stat getter is virtual, so a subclass can adjust the value it reports without
		/// touching the stored field.
		/// </summary>
		public virtual Fix64 att
		{
			get
			{
				return this._att;
			}
		}

		public virtual Fix64 def
		{
			get
			{
				return this._def;
			}
		}

		public virtual Fix64 hp
		{
			get
			{
				return this._hp;
			}
		}

		public virtual Fix64 speed
		{
			get
			{
				return this._speed;
			}
		}

		public virtual Fix64 crit
		{
			get
			{
				return this._crit;
			}
		}

		public virtual Fix64 anti_crit
		{
			get
			{
				return this._antiCrit;
			}
		}

		public virtual Fix64 crit_hurt
		{
			get
			{
				return this._critHurt;
			}
		}

		public virtual Fix64 hit
		{
			get
			{
				return this._hit;
			}
		}

		public virtual Fix64 dodge
		{
			get
			{
				return this._dodge;
			}
		}

		public virtual Fix64 add_hurt_fixed
		{
			get
			{
				return this._addDamageFixed;
			}
		}

		public virtual Fix64 add_hurt_rate
		{
			get
			{
				return this._addDamageRate;
			}
		}

		public virtual Fix64 reduce_hurt_fixed
		{
			get
			{
				return this._decDamageFixed;
			}
		}

		public virtual Fix64 reduce_hurt_rate
		{
			get
			{
				return this._decDamageRate;
			}
		}

		public virtual Fix64 add_heal_rate
		{
			get
			{
				return this._addBehealRate;
			}
		}

		public virtual Fix64 reduce_heal_rate
		{
			get
			{
				return this._decBehealRate;
			}
		}

		public virtual Fix64 add_beheal_rate
		{
			get {
				return this._add_beheal_rate;
			}
		}

		public virtual Fix64 dec_beheal_rate
		{
			get {
				return this._dec_beheal_rate;
			}
		}

		public virtual Fix64 add_heal_fixed
		{
			get {
				return this._add_heal_fixed;
			}
		}

		public BattleAttribInfo(BaseAttribInfo attr)
		{
			this.attr = attr;
			// Each stat is cast to int before conversion, so any fraction in a source value is
			// dropped; for example, 12.9 becomes 12.
			this._att = new Fix64((int)attr.att);
			this._def = new Fix64((int)attr.def);
			this._hp = new Fix64((int)attr.hp);
			this._speed = new Fix64((int)attr.speed);
			this._crit = new Fix64((int)attr.crit);
			this._antiCrit = new Fix64((int)attr.anti_crit);
			this._critHurt = new Fix64((int)attr.crit_hurt);
			this._hit = new Fix64((int)attr.hit);
			this._dodge = new Fix64((int)attr.dodge);
			this._addDamageFixed = new Fix64((int)attr.add_hurt_fixed);
			this._addDamageRate = new Fix64((int)attr.add_hurt_rate);
			this._decDamageFixed = new Fix64((int)attr.reduce_hurt_fixed);
			this._decDamageRate = new Fix64((int)attr.reduce_hurt_rate);
			this._addBehealRate = new Fix64((int)attr.add_heal_rate);
			this._decBehealRate = new Fix64((int)attr.reduce_heal_rate);
			// add_beheal_rate, dec_beheal_rate and add_heal_fixed are read into fields of their
			// own, apart from add_heal_rate and reduce_heal_rate above.
			this._add_beheal_rate = new Fix64((int)attr.add_beheal_rate);
			this._dec_beheal_rate = new Fix64((int)attr.dec_beheal_rate);
			this._add_heal_fixed = new Fix64((int)attr.add_heal_fixed);
			// Level is passed straight to Fix64, without the int cast the stats use.
			this.Level = new Fix64(attr.Level);
			// Assigned through the property, so attr.curHp is rewritten with the int form at
			// construction.
			this.curHp = new Fix64((int)attr.curHp);
		}

		/// <summary>
		/// The reference is kept only so that curHp writes can reach the source object.
		/// </summary>
		private BaseAttribInfo attr;
		public Fix64 Level;
		protected Fix64 _att;
		protected Fix64 _def;
		protected Fix64 _hp;
		protected Fix64 _speed;
		protected Fix64 _crit;
		protected Fix64 _antiCrit;
		protected Fix64 _critHurt;
		protected Fix64 _hit;
		protected Fix64 _dodge;
		protected Fix64 _addDamageFixed;
		protected Fix64 _addDamageRate;
		protected Fix64 _decDamageFixed;
		protected Fix64 _decDamageRate;
		protected Fix64 _addBehealRate;
		protected Fix64 _decBehealRate;
		protected Fix64 _add_beheal_rate;
		protected Fix64 _dec_beheal_rate;
		protected Fix64 _add_heal_fixed;
        protected Fix64 _curHp;
	}
}
