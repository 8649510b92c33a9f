/// <summary>
/// 界面跳转类型
/// </summary>
public enum UIJumpType
{
    /// <summary>
    /// e_none is 0; the jump targets start at 1001 and run without gaps to 1013.
    /// </summary>
    e_none = 0,
    /// <summary>
    /// Jump values begin at 1001, the same start as SystemType's ids.
    /// </summary>
    e_shop_gold = 1001,
    e_shop_skin = 1002,
    e_partner_equip = 1003,
    e_major_pet = 1004,
    e_partner_lvup = 1005,
    e_rank = 1006,
    e_sign_in = 1007,
    e_dungeon = 1008,
    e_friend = 1009,
    e_take_card = 1010,
    e_buy_energy = 1011,
    e_shop_normal = 1012,
    e_exp_room = 1013,
}
