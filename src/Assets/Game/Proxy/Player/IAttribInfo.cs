/*
 * Read-only attribute set for a combatant: twenty-one double stats and an integer Level, all
 * exposed as getters only.
 */
namespace Assets.Game.Proxy.Player
{
    public interface IAttribInfo
    {
        double att { get; }
        double def { get; }
        double hp { get; }
        double speed { get; }
        double crit { get; }
        double anti_crit { get; }
        double crit_hurt { get; }
        double hit { get; }
        double dodge { get; }
        /// <summary>
        /// The _rate members sit beside the flat att, def and hp values; implementers decide how
        /// the two kinds combine.
        /// </summary>
        double att_rate { get; }
        double def_rate { get; }
        double hp_rate { get; }
        double add_hurt_fixed { get; }
        double add_hurt_rate { get; }
        double reduce_hurt_fixed { get; }
        double reduce_hurt_rate { get; }
        double add_heal_rate { get; }
        double reduce_heal_rate { get; }
        double add_beheal_rate { get; }
        double dec_beheal_rate { get; }
        double add_heal_fixed { get; }
        int Level { get; }
    }

}
