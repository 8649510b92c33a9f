/*
 * Stores a unit's combat stats as doubles and offers several ways to fill them. SetAttribInfo and
 * SetAttribSingleValue overwrite single stats, while AddCfgAttribInfo, Add, AddBaseAttribTemplate
 * and the two grow methods add onto the same fields; the grow methods scale by the current level.
 * MultiplyRate then raises attack, defence and hp by their rate stats, so it belongs after all
 * flat additions and should run once. Values are read back through virtual properties, by type
 * through a dictionary of lambdas over those properties, or exported as an integer c_attr list
 * taken straight from the fields. ResetData zeroes the stats before a rebuild, because every Add
 * method uses +=.
 */
using NetProtocal;
using System;
using System.Collections.Generic;
using System.Text;
using TDStruct;

namespace Assets.Game.Proxy.Player
{
    public class BaseAttribInfo : IAttribInfo
    {
        /// <summary>
        /// Display names per attribute type, fetched from CommonMsgConfig once when the class is
        /// first initialised. Whatever GetString returns at that moment is kept for the life of the
        /// process and seen by every later reader. The keys are the same 21 types that
        /// typeAttribDic maps.
        /// </summary>
        public static readonly Dictionary<e_attr_type, string> typeNameDic = new Dictionary<e_attr_type, string>()
        {
            {e_attr_type.att, Singleton<CommonMsgConfig>.instance.GetString(14)},
            {e_attr_type.def, Singleton<CommonMsgConfig>.instance.GetString(15)},
            {e_attr_type.hp, Singleton<CommonMsgConfig>.instance.GetString(16)},
            {e_attr_type.speed, Singleton<CommonMsgConfig>.instance.GetString(17)},
            {e_attr_type.crit, Singleton<CommonMsgConfig>.instance.GetString(18)},
            {e_attr_type.anti_crit, Singleton<CommonMsgConfig>.instance.GetString(19)},
            {e_attr_type.crit_hurt, Singleton<CommonMsgConfig>.instance.GetString(20)},
            {e_attr_type.hit, Singleton<CommonMsgConfig>.instance.GetString(21)},
            {e_attr_type.dodge, Singleton<CommonMsgConfig>.instance.GetString(22)},
            {e_attr_type.att_rate, Singleton<CommonMsgConfig>.instance.GetString(23)},
            {e_attr_type.def_rate, Singleton<CommonMsgConfig>.instance.GetString(24)},
            {e_attr_type.hp_rate, Singleton<CommonMsgConfig>.instance.GetString(25)},
            {e_attr_type.add_hurt_fixed, Singleton<CommonMsgConfig>.instance.GetString(26)},
            {e_attr_type.add_hurt_rate, Singleton<CommonMsgConfig>.instance.GetString(27)},
            {e_attr_type.reduce_hurt_fixed, Singleton<CommonMsgConfig>.instance.GetString(28)},
            {e_attr_type.reduce_hurt_rate, Singleton<CommonMsgConfig>.instance.GetString(29)},
            {e_attr_type.add_heal_rate,Singleton<CommonMsgConfig>.instance.GetString(30)},
            {e_attr_type.reduce_heal_rate, Singleton<CommonMsgConfig>.instance.GetString(31)},
            {e_attr_type.add_beheal_rate,Singleton<CommonMsgConfig>.instance.GetString(32)},
            {e_attr_type.dec_beheal_rate,Singleton<CommonMsgConfig>.instance.GetString(33)},
            {e_attr_type.add_heal_fixed, Singleton<CommonMsgConfig>.instance.GetString(34)}
        };

        /// <summary>
        /// Starts at 1 and is the multiplier used by AddGrowAttribTemplate and AddGrowAttribPet;
        /// ResetData does not clear it.
        /// </summary>
        protected int _level = 1;
        protected double _att;
        protected double _def; 
        protected double _hp; 
        protected double _speed;
        protected double _crit;
        protected double _antiCrit;
        protected double _critHurt; 
        protected double _hit;
        protected double _dodge;
        /// <summary>
        /// The att, def and hp rate fields are in units where 10000 means 100 percent, because
        /// MultiplyRate multiplies them by 0.0001.
        /// </summary>
        protected double _attRate;
        protected double _defRate;
        protected double _hpRate;
        protected double _addDamageFixed;
        protected double _addDamageRate;
        protected double _decDamageFixed;
        protected double _decDamageRate;
        /// <summary>
        /// Keep the pairs straight when editing: _addBehealRate and _decBehealRate back
        /// add_heal_rate and reduce_heal_rate, while _add_beheal_rate and _dec_beheal_rate below
        /// back add_beheal_rate and dec_beheal_rate.
        /// </summary>
        protected double _addBehealRate;
        protected double _decBehealRate;
        protected double _add_beheal_rate;
        protected double _dec_beheal_rate;
        protected double _add_heal_fixed;

        /// <summary>
        /// Current hp is kept apart from the stat fields: ResetData, Add and the template methods
        /// never touch it, and nothing here clamps it to hp.
        /// </summary>
        private double _curHp;
        private Dictionary<e_attr_type, Func<double>> typeAttribDic;
        public BaseAttribInfo()
        {
            // Built per instance. Each lambda calls the virtual property instead of reading a
            // field, so GetAttribByType returns a subclass override, and the value is read at call
            // time rather than stored here.
            typeAttribDic = new Dictionary<e_attr_type, Func<double>>()
            {
                {e_attr_type.att, () => att},
                {e_attr_type.def, () => def},
                {e_attr_type.hp,  () => hp},
                {e_attr_type.speed,  () => speed},
                {e_attr_type.crit, () => crit},
                {e_attr_type.anti_crit,  () => anti_crit},
                {e_attr_type.crit_hurt,  () => crit_hurt},
                {e_attr_type.hit,  () => hit},
                {e_attr_type.dodge, () => dodge},
                {e_attr_type.att_rate,  () => att_rate},
                {e_attr_type.def_rate, () => def_rate},
                {e_attr_type.hp_rate,  () => hp_rate},
                {e_attr_type.add_hurt_fixed, () => add_hurt_fixed},
                {e_attr_type.add_hurt_rate,  () => add_hurt_rate},
                {e_attr_type.reduce_hurt_fixed,  () => reduce_hurt_fixed},
                {e_attr_type.reduce_hurt_rate, () => reduce_hurt_rate},
                {e_attr_type.add_heal_rate,  () => add_heal_rate},
                {e_attr_type.reduce_heal_rate, () => reduce_heal_rate},
                {e_attr_type.add_beheal_rate,  () => add_beheal_rate},
                {e_attr_type.dec_beheal_rate, () => dec_beheal_rate},
                {e_attr_type.add_heal_fixed, () => add_heal_fixed},
            };

        }
        public double curHp
        {
            get { return _curHp; }
            set
            {
                _curHp = value;
            }
        }
        /// <summary>
        /// The stat getters return the raw fields and are virtual so subclasses can add computed
        /// parts. GetAttribByType sees overrides, and so does Add when this object is its argument,
        /// but GetAttribList reads the fields and does not.
        /// </summary>
        public virtual double att { get { return _att; } }

        public virtual double def { get { return _def;} }

        public virtual double hp { get { return _hp; } }

        public virtual double speed { get { return _speed; } }

        public virtual double crit { get { return _crit; } }

        public virtual double anti_crit { get { return _antiCrit; } }

        public virtual double crit_hurt { get { return _critHurt; } }

        public virtual double hit { get { return _hit; } }

        public virtual double dodge { get { return _dodge; } }

        public virtual double att_rate { get { return _attRate; } }

        public virtual double def_rate { get { return _defRate; } }

        public virtual double hp_rate { get { return _hpRate; } }

        public virtual double add_hurt_fixed { get { return _addDamageFixed; } }

        public virtual double add_hurt_rate { get { return _addDamageRate; } }

        public virtual double reduce_hurt_fixed { get { return _decDamageFixed; } }

        public virtual double reduce_hurt_rate { get { return _decDamageRate; } }

        public virtual double add_heal_rate { get { return _addBehealRate; } }

        public virtual double reduce_heal_rate { get { return _decBehealRate; } }

        public virtual double add_beheal_rate { get { return _add_beheal_rate; } }

        public virtual double dec_beheal_rate { get { return _dec_beheal_rate; } }

        public virtual double add_heal_fixed { get { return _add_heal_fixed; } }
        public int Level
        {
            get { return _level; }
            set
            {
                // Negative levels are stored as 0, so -3 becomes 0. SetAttribInfo writes _level
                // directly and so skips this check.
                _level = value > 0 ? value : 0;
            }
        }
        /// <summary>
        /// Zeroes all 21 stats but leaves _level and curHp alone. Call it before rebuilding, since
        /// every Add method adds onto whatever is already stored.
        /// </summary>
        public void ResetData()
        {
            _att = 0;
            _def = 0;
            _hp = 0;
            _speed = 0; 
            _crit = 0;
            _antiCrit = 0;
            _critHurt = 0; 
            _hit = 0;
            _dodge = 0;
            _attRate = 0;
            _defRate = 0;
            _hpRate = 0;
            _addDamageFixed = 0;
            _addDamageRate = 0;
            _decDamageFixed = 0;
            _decDamageRate = 0;
            _addBehealRate = 0;
            _decBehealRate = 0;
            _add_beheal_rate = 0;
            _dec_beheal_rate = 0;
            _add_heal_fixed = 0;
        }


        //不要滥用此函数啊！！！
        public void SetAttribInfo(List<c_attr> attribList, GrowAttrTemplate growAttrib = null, int level = 1)
        {
            // The level is stored before the null check, so a null list still changes it.
            _level = level;
            if (attribList == null) return;
            c_attr attrib;
            // Only types present in the list are overwritten; other stats keep their old values.
            // Each primary stat also gets level times its grow value: att 100 with grow Att 5 at
            // level 10 gives _att = 150.
            for (int i = 0; i < attribList.Count; i++)
            {
                attrib = attribList[i];
                SetAttribSingleValue(attrib.attr_type, attrib.attr_value, growAttrib, level);
            }
        }

        /// <summary>
        /// Values of 0 or below are left out unless forceAll is set, so negative stats are dropped
        /// as well.
        /// </summary>
        private void Addc_attrToList(e_attr_type type, int value, List<c_attr> list, bool forceAll = false)
        {
            if (forceAll || value > 0)
            {
                var attr = new c_attr { attr_type = type, attr_value = value };
                list.Add(attr);
            }
        }
        /// <summary>
        /// Builds the list in a fixed order from the raw fields, and the int cast cuts each double
        /// toward zero. For example, 152.9 becomes 152, and 0.7 becomes 0 and is then skipped. With
        /// forceAll set, all 21 entries are returned.
        /// </summary>
        public List<c_attr> GetAttribList(bool forceAll = false)
        {
            List<c_attr> list = new List<c_attr>();
            Addc_attrToList(e_attr_type.att, (int) _att, list, forceAll);
            Addc_attrToList(e_attr_type.def, (int)_def, list, forceAll);
            Addc_attrToList(e_attr_type.hp, (int)_hp, list, forceAll);
            Addc_attrToList(e_attr_type.speed, (int)_speed, list, forceAll);
            Addc_attrToList(e_attr_type.crit, (int)_crit, list, forceAll);
            Addc_attrToList(e_attr_type.anti_crit, (int)_antiCrit, list, forceAll);
            Addc_attrToList(e_attr_type.crit_hurt, (int)_critHurt, list, forceAll);
            Addc_attrToList(e_attr_type.hit, (int) _hit, list, forceAll);
            Addc_attrToList(e_attr_type.dodge, (int) _dodge, list, forceAll);
            Addc_attrToList(e_attr_type.att_rate, (int) _attRate, list, forceAll);
            Addc_attrToList(e_attr_type.def_rate, (int) _defRate, list, forceAll);
            Addc_attrToList(e_attr_type.hp_rate, (int) _hpRate, list, forceAll);
            Addc_attrToList(e_attr_type.add_hurt_fixed, (int) _addDamageFixed, list, forceAll);
            Addc_attrToList(e_attr_type.add_hurt_rate, (int) _addDamageRate, list, forceAll);
            Addc_attrToList(e_attr_type.reduce_hurt_fixed, (int) _decDamageFixed, list, forceAll);
            Addc_attrToList(e_attr_type.reduce_hurt_rate, (int) _decDamageRate, list, forceAll);
            Addc_attrToList(e_attr_type.add_heal_rate, (int) _addBehealRate, list, forceAll);
            Addc_attrToList(e_attr_type.reduce_heal_rate, (int) _decBehealRate, list, forceAll);
            Addc_attrToList(e_attr_type.add_beheal_rate, (int)_add_beheal_rate, list, forceAll);
            Addc_attrToList(e_attr_type.dec_beheal_rate, (int)_dec_beheal_rate, list, forceAll);
            Addc_attrToList(e_attr_type.add_heal_fixed, (int)_add_heal_fixed, list, forceAll);
            return list;
        }
        /// <summary>
        /// Keys are cast straight to e_attr_type, and a key with no matching case in
        /// AddAttribSingleValue is ignored. No grow part is added, because the grow template is
        /// left null.
        /// </summary>
        public void AddCfgAttribInfo(Dictionary<int, int> attribDic)
        {
            foreach (var kv in attribDic)
            {
                AddAttribSingleValue((e_attr_type) kv.Key, kv.Value);
            }
        }
        /// <summary>
        /// Adds to the current value instead of replacing it. Only the nine primary stats take the
        /// grow part, computed from the level argument rather than from _level; rate and fixed
        /// stats just add attribValue. Example: _hp 1000, value 200, grow Hp 30 and level 3 give
        /// 1000 + 200 + 90 = 1290.
        /// </summary>
        private void AddAttribSingleValue(e_attr_type attribType, int attribValue, GrowAttrTemplate growAttrib = null, int level = 1)
        {
            switch (attribType)
            {
                case e_attr_type.att:
                    _att += attribValue + (growAttrib != null ? level*growAttrib.Att : 0);
                    break;
                case e_attr_type.def:
                    _def += attribValue + (growAttrib != null ? level * growAttrib.Def : 0);
                    break;
                case e_attr_type.hp:
                    _hp += attribValue + (growAttrib != null ? level * growAttrib.Hp : 0);
                    break;
                case e_attr_type.speed:
                    _speed += attribValue + (growAttrib != null ? level * growAttrib.Speed : 0);
                    break;
                case e_attr_type.hit:
                    _hit += attribValue + (growAttrib != null ? level * growAttrib.Hit : 0);
                    break;
                case e_attr_type.crit:
                    _crit += attribValue + (growAttrib != null ? level * growAttrib.Crit : 0);
                    break;
                case e_attr_type.anti_crit:
                    _antiCrit += attribValue + (growAttrib != null ? level * growAttrib.Anti_crit : 0);
                    break;
                case e_attr_type.crit_hurt:
                    _critHurt += attribValue + (growAttrib != null ? level * growAttrib.Crit_hurt : 0);
                    break;
                case e_attr_type.dodge:
                    _dodge += attribValue + (growAttrib != null ? level * growAttrib.Dodge : 0);
                    break;
                case e_attr_type.att_rate:
                    _attRate += attribValue;
                    break;
                case e_attr_type.def_rate:
                    _defRate += attribValue;
                    break;
                case e_attr_type.hp_rate:
                    _hpRate += attribValue;
                    break;
                case e_attr_type.add_hurt_fixed:
                    _addDamageFixed += attribValue;
                    break;
                case e_attr_type.add_hurt_rate:
                    _addDamageRate += attribValue;
                    break;
                case e_attr_type.reduce_hurt_fixed:
                    _decDamageFixed += attribValue;
                    break;
                case e_attr_type.reduce_hurt_rate:
                    _decDamageRate += attribValue;
                    break;
                case e_attr_type.add_heal_rate:
                    _addBehealRate += attribValue;
                    break;
                case e_attr_type.reduce_heal_rate:
                    _decBehealRate += attribValue;
                    break;
                case e_attr_type.add_beheal_rate:
                    _add_beheal_rate += attribValue;
                    break;
                case e_attr_type.dec_beheal_rate:
                    _dec_beheal_rate += attribValue;
                    break;
                case e_attr_type.add_heal_fixed:
                    _add_heal_fixed += attribValue;
                    break;
            }
        }

        /// <summary>
        /// Uses the same mapping as AddAttribSingleValue but assigns, so a second call for the same
        /// type replaces the first. An unknown type changes nothing.
        /// </summary>
        public void SetAttribSingleValue(e_attr_type attribType, int attribValue, 
            GrowAttrTemplate growAttrib = null, int level = 1)
        {
            switch (attribType)
            {
                case e_attr_type.att:
                    _att = attribValue + (growAttrib != null ? level*growAttrib.Att : 0);
                    break;
                case e_attr_type.def:
                    _def = attribValue + (growAttrib != null ? level*growAttrib.Def : 0);
                    break;
                case e_attr_type.hp:
                    _hp = attribValue + (growAttrib != null ? level*growAttrib.Hp : 0);
                    break;
                case e_attr_type.speed:
                    _speed = attribValue + (growAttrib != null ? level*growAttrib.Speed : 0);
                    break;
                case e_attr_type.hit:
                    _hit = attribValue + (growAttrib != null ? level * growAttrib.Hit : 0);
                    break;
                case e_attr_type.crit:
                    _crit = attribValue + (growAttrib != null ? level*growAttrib.Crit : 0);
                    break;
                case e_attr_type.anti_crit:
                    _antiCrit = attribValue + (growAttrib != null ? level*growAttrib.Anti_crit : 0);
                    break;
                case e_attr_type.crit_hurt:
                    _critHurt = attribValue + (growAttrib != null ? level * growAttrib.Crit_hurt : 0);
                    break;
                case e_attr_type.dodge:
                    _dodge = attribValue + (growAttrib != null ? level * growAttrib.Dodge : 0);
                    break;
                case e_attr_type.att_rate:
                    _attRate = attribValue ;
                    break;
                case e_attr_type.def_rate:
                    _defRate = attribValue ;
                    break;
                case e_attr_type.hp_rate:
                    _hpRate = attribValue ;
                    break;
                case e_attr_type.add_hurt_fixed:
                    _addDamageFixed = attribValue ;
                    break;
                case e_attr_type.add_hurt_rate:
                    _addDamageRate = attribValue ;
                    break;
                case e_attr_type.reduce_hurt_fixed:
                    _decDamageFixed = attribValue ;
                    break;
                case e_attr_type.reduce_hurt_rate:
                    _decDamageRate = attribValue ;
                    break;
                case e_attr_type.add_heal_rate:
                    _addBehealRate = attribValue ;
                    break;
                case e_attr_type.reduce_heal_rate:
                    _decBehealRate = attribValue ;
                    break;
                case e_attr_type.add_beheal_rate:
                    _add_beheal_rate = attribValue;
                    break;
                case e_attr_type.dec_beheal_rate:
                    _dec_beheal_rate = attribValue;
                    break;
                case e_attr_type.add_heal_fixed:
                    _add_heal_fixed = attribValue;
                    break;
            }
        }

        /// <summary>
        /// Adds another stat set field by field through its properties, so overrides in the
        /// argument's class are included. _level and curHp are not touched, and a null argument
        /// throws.
        /// </summary>
        public void Add(IAttribInfo info)
        {
            _att += info.att;
            _def += info.def;
            _hp += info.hp; 
            _speed += info.speed; 
            _crit += info.crit;
            _antiCrit += info.anti_crit; 
            _critHurt += info.crit_hurt;
            _hit += info.hit; 
            _dodge += info.dodge ;
            _attRate += info.att_rate; 
            _defRate += info.def_rate; 
            _hpRate += info.hp_rate; 
            _addDamageFixed += info.add_hurt_fixed ;
            _addDamageRate += info.add_hurt_rate; 
            _decDamageFixed += info.reduce_hurt_fixed;
            _decDamageRate += info.reduce_hurt_rate; 
            _addBehealRate += info.add_heal_rate;
            _decBehealRate += info.reduce_heal_rate;
            _add_beheal_rate += info.add_beheal_rate;
            _dec_beheal_rate += info.dec_beheal_rate;
            _add_heal_fixed += info.add_heal_fixed;
        }

        /// <summary>
        /// A null template is ignored. Unlike the grow methods, this adds all 21 stats, rates
        /// included, with no level scaling.
        /// </summary>
        public void AddBaseAttribTemplate(BaseAttrTemplate baseAttrib)
        {
            if (baseAttrib == null) return;
            _att += baseAttrib.Att;
            _def += baseAttrib.Def;
            _hp += baseAttrib.Hp;
            _speed += baseAttrib.Speed;
            _crit += baseAttrib.Crit;
            _antiCrit += baseAttrib.Anti_crit;
            _critHurt += baseAttrib.Crit_hurt;
            _hit += baseAttrib.Hit;
            _dodge += baseAttrib.Dodge;
            _attRate += baseAttrib.Att_rate;
            _defRate += baseAttrib.Def_rate;
            _hpRate += baseAttrib.Hp_rate;
            _addDamageFixed += baseAttrib.Add_hurt_fixed;
            _addDamageRate += baseAttrib.Add_hurt_rate;
            _decDamageFixed += baseAttrib.Reduce_hurt_fixed;
            _decDamageRate += baseAttrib.Reduce_hurt_rate;
            _addBehealRate += baseAttrib.Add_heal_rate;
            _decBehealRate += baseAttrib.Reduce_heal_rate;
            _add_beheal_rate += baseAttrib.Add_beheal_rate;
            _dec_beheal_rate += baseAttrib.Dec_beheal_rate;
            _add_heal_fixed += baseAttrib.Add_heal_fixed;
        }
        /// <summary>
        /// Scales by the stored _level, so Level must be set first: Level 10 with grow Att 5 adds
        /// 50 to _att. Only the nine primary stats have grow values.
        /// </summary>
        public void AddGrowAttribTemplate(GrowAttrTemplate growAttrib)
        {
            if (growAttrib == null) return;
            _att += growAttrib.Att * _level ;
            _def += growAttrib.Def * _level ;
            _hp += growAttrib.Hp * _level ;
            _speed += growAttrib.Speed * _level ;
            _crit += growAttrib.Crit * _level ;
            _antiCrit += growAttrib.Anti_crit * _level ;
            _critHurt += growAttrib.Crit_hurt * _level ;
            _hit += growAttrib.Hit * _level ;
            _dodge += growAttrib.Dodge * _level ;
        }

        /// <summary>
        /// Grows only stats that are already above 0, so base values must be added first. _crit at
        /// 0 stays 0 even with a grow Crit of 2, while _att 100 at level 10 with grow Att 5 becomes
        /// 150.
        /// </summary>
        public void AddGrowAttribPet(GrowAttrTemplate growAttrib)
        {
            if (growAttrib == null) return;
            if (_att > 0)
            {
                _att += growAttrib.Att * _level;
            }
            if (_def > 0)
            {
                _def += growAttrib.Def * _level;
            }
            if (_hp > 0)
            {
                _hp += growAttrib.Hp * _level;
            }
            if (_speed > 0)
            {
                _speed += growAttrib.Speed * _level;
            }
            if (_crit > 0)
            {
                _crit += growAttrib.Crit * _level;
            }
            if (_antiCrit > 0)
            {
                _antiCrit += growAttrib.Anti_crit * _level;
            }
            if (_critHurt > 0)
            {
                _critHurt += growAttrib.Crit_hurt * _level;
            }
            if (_hit > 0)
            {
                _hit += growAttrib.Hit * _level;
            }
            if (_dodge > 0)
            {
                _dodge += growAttrib.Dodge * _level;
            }
        }
        /// <summary>
        /// Applies the rate stats to att, def and hp only, where 10000 means +100 percent: _att 200
        /// with _attRate 1500 becomes 200 + 200 * 1500 * 0.0001 = 230. The result is written back
        /// into the same fields, so a second call compounds.
        /// </summary>
        public void MultiplyRate()
        {
            _att += _att * _attRate * 0.0001f;
            _def += _def * _defRate * 0.0001f;
            _hp += _hp * _hpRate * 0.0001f;
        }

        /// <summary>
        /// Looks up the lambda for the type and calls it. A type with no entry leaves action null,
        /// and the call then throws NullReferenceException.
        /// </summary>
        public double GetAttribByType(e_attr_type attType)
        {
            Func<double> action;
            typeAttribDic.TryGetValue(attType, out action);
            return action();
        }

        /// <summary>
        /// Returns the instance's own dictionary, not a copy, so any change a caller makes to it
        /// affects GetAttribByType.
        /// </summary>
        public Dictionary<e_attr_type, Func<double>> GetAttrDic()
        {
            return typeAttribDic;
        }
    }
}
