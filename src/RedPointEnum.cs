/// <summary>
/// The numbering has gaps at 8, 9, 15 and 19; leave existing numbers unchanged when adding entries.
/// </summary>
public enum RedPointEnum
{
    e_none = 0,

    /// <summary>
    /// 邮件红点
    /// </summary>
    e_mail = 1,

    /// <summary>
    /// 好友
    /// </summary>
    e_friend = 2,

    /// <summary>
    /// 每日任务
    /// </summary>
    e_daily_task = 3,

    /// <summary>
    /// 签到
    /// </summary>
    e_sign = 4,

    /// <summary>
    /// 修行室
    /// </summary>
    e_exp_room = 5,

    /// <summary>
    /// 成就红点
    /// </summary>
    e_achievement = 6,

    /// <summary>
    /// 抽卡
    /// </summary>
    e_choose_give = 7,

    //角色界面红点
    /// <summary>
    /// 角色模块总红点
    /// </summary>
    e_role_pet = 10,
    /// <summary>
    /// These entries have no value 15, so partner_equip is 16.
    /// </summary>
    e_role = 11,
    e_role_skill = 12,
    e_role_skin = 13,
    e_partner = 14,
    e_partner_equip = 16,
    e_partner_skin = 17,

    e_goods=18,

    /// <summary>
    /// 排行红点
    /// </summary>
    e_rank = 20,
    /// <summary>
    /// 进度
    /// </summary>
    e_progress=21,
}
