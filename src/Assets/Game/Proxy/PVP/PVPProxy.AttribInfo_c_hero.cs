/*
 * Adapts a network c_hero record to the IAttribInfo interface so that battle code can read its
 * stats without copying them. Each getter reads the wrapped hero when it is called, so later
 * changes to that record show through. PVPProxy wraps each actor's attrib_info this way and adds
 * the wrapper into a BaseAttribInfo.
 */
using Assets.Game.Proxy.Player;
using NetProtocal;

namespace Assets.Game.Proxy.PVP
{
    class AttribInfo_c_hero : IAttribInfo
    {
        /// <summary>
        /// The constructor accepts a null hero, but every getter then throws NullReferenceException
        /// on the first read.
        /// </summary>
        private c_hero hero;

        public AttribInfo_c_hero(c_hero hero)
        {
            this.hero = hero;
        }

        public int cur_hp
        {
            get { return hero.cur_hp; }
        }

        public int skin
        {
            get { return hero.skin; }
        }

        public double add_beheal_rate
        {
            get { return hero.add_beheal_rate; }
        }

        public double add_heal_fixed
        {
            get { return hero.add_heal_fixed; }
        }

        public double add_heal_rate
        {
            get { return hero.add_heal_rate; }
        }

        public double add_hurt_fixed
        {
            get { return hero.add_hurt_fixed; }
        }

        public double add_hurt_rate
        {
            get { return hero.add_hurt_rate; }
        }

        public double anti_crit
        {
            get { return hero.anti_crit; }
        }

        public double att
        {
            get { return hero.att; }
        }

        /// <summary>
        /// att_rate, def_rate and hp_rate do not read the hero: they always return 0, whatever the
        /// record holds.
        /// </summary>
        public double att_rate
        {
            get { return 0; }
        }

        public double crit
        {
            get { return hero.crit; }
        }

        public double crit_hurt
        {
            get { return hero.crit_hurt; }
        }

        public double dec_beheal_rate
        {
            get { return hero.dec_beheal_rate; }
        }

        public double def
        {
            get { return hero.def; }
        }

        public double def_rate
        {
            get { return 0; }
        }

        public double dodge
        {
            get { return hero.dodge; }
        }

        public double hit
        {
            get { return hero.hit; }
        }

        public double hp
        {
            get { return hero.hp; }
        }

        public double hp_rate
        {
            get { return 0; }
        }

        /// <summary>
        /// Level is the one member whose name differs from its source: it reads the hero's lv
        /// field.
        /// </summary>
        public int Level
        {
            get { return hero.lv; }
        }

        public double reduce_heal_rate
        {
            get { return hero.reduce_heal_rate; }
        }

        public double reduce_hurt_fixed
        {
            get { return hero.reduce_hurt_fixed; }
        }

        public double reduce_hurt_rate
        {
            get { return hero.reduce_hurt_rate; }
        }

        public double speed
        {
            get { return hero.speed; }
        }
    }
}
