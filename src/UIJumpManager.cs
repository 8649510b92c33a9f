/*
 * Opens a UI panel for a jump request, but first maps the request to the game system it needs.
 * When SystemActiveProxy reports that system locked, it shows a tip instead. Requests with no
 * mapped system count as e_none, which is always active.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Assets.Game.Proxy.Player;
using UnityEngine;
/// <summary>
/// Ui跳转管理
/// </summary>
class UIJumpManager : Singleton<UIJumpManager>
{
    public void UIJump(UIJumpType p_type, object p_para = null)
    {
        //检查系统是否开启
        SystemType systemType = GetSystemType(p_type);
        // For example, e_buy_energy maps to e_none and is never blocked, while e_shop_skin checks
        // e_shop.
        if (!Proxy<SystemActiveProxy>.Instance.IsSystemActive(systemType))
        {
            // Shows tip string 1104 and opens nothing.
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1104));
            return;
        }

        switch (p_type)
        {
            case UIJumpType.e_none:
                break;
            case UIJumpType.e_shop_gold:
                ui_shop.OpenPanel(null, ui_shop.shop_type.e_chong_zhi);
                break;
            case UIJumpType.e_shop_skin:
                // p_para must hold a boxed int here, passed on as the shop's _para; unboxing null
                // or another type throws.
                ui_shop.ShopOpenData para = new ui_shop.ShopOpenData() { _type = ui_shop.shop_type.e_pi_fu, _para = (int)p_para };
                ui_shop.OpenPanel(null, para);
                break;
            case UIJumpType.e_partner_equip:
                // The callback runs after the role panel opens and sends the first partner's id so
                // that partner's equipment is shown; with no partners it does nothing.
                ui_role.OpenPanel(delegate (GameObject a, object b)
                {
                    //打开非当前魂将的装备
                    List<PartnerInfo> p_list = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
                    if (p_list.Count <= 0)
                    {
                        return;
                    }
                    GlobalFunction.SendNotification(ENotificationIDs.role_partner_info, p_list[0].id);

                }, new ui_role.UIRoleOpenData() { 
                    _panel_type = RolePanelType.E_Partner,
                    _child_type = RolePanelChildType.E_Magic_Weapon});
                break;
            case UIJumpType.e_major_pet:
                ui_role.UIRoleOpenData role_principal_parm = new ui_role.UIRoleOpenData();
                role_principal_parm._panel_type = RolePanelType.E_Role;
                role_principal_parm._child_type = RolePanelChildType.E_Pet;
                ui_role.OpenPanel(null, role_principal_parm);
                break;
            case UIJumpType.e_partner_lvup:
                ui_partner.OpenPanel(null, null);
                break;
            case UIJumpType.e_rank:
                ui_arena_main.OpenPanel(null, null);
                break;
            case UIJumpType.e_sign_in:
                ui_sign_in.OpenPanel(null, null);
                break;
            case UIJumpType.e_dungeon:
                ui_dungeon.OpenPanel(null, null);
                break;
            case UIJumpType.e_friend:
                ui_friend_main.OpenPanel(null, null);
                break;
            case UIJumpType.e_take_card:
                // The card UI opens through LoginProxy.DoNetworkAction instead of a direct panel
                // call.
                Proxy<LoginProxy>.Instance.DoNetworkAction(Proxy<CardProxy>.Instance.OpenCardUI, null);
                break;
            case UIJumpType.e_buy_energy:
                ui_energy.OpenPanel(true);
                break;
            case UIJumpType.e_shop_normal:
                ui_shop.OpenPanel(null, null);
                break;
            case UIJumpType.e_exp_room:
                ui_exp_room.OpenPanel(null, null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Several jump types can share one system, e.g. all three shop jumps need e_shop, and e_rank
    /// needs e_ttjj.
    /// </summary>
    private SystemType GetSystemType(UIJumpType p_type)
    {
        switch (p_type)
        {
            case UIJumpType.e_shop_gold:
            case UIJumpType.e_shop_skin:
            case UIJumpType.e_shop_normal:
                return SystemType.e_shop;
            case UIJumpType.e_major_pet:
                return SystemType.e_pet;
            case UIJumpType.e_partner_equip:
                return SystemType.e_equipment;
            case UIJumpType.e_partner_lvup:
                return SystemType.e_train;
            case UIJumpType.e_rank:
                return SystemType.e_ttjj;
            case UIJumpType.e_sign_in:
                return SystemType.e_sign_in;
            case UIJumpType.e_dungeon:
                return SystemType.e_dungeon;
            case UIJumpType.e_friend:
                return SystemType.e_friends;
            case UIJumpType.e_take_card:
                return SystemType.e_take_card;
            case UIJumpType.e_exp_room:
                return SystemType.e_exp_room;
            default:
                break;
        }
        // Unlisted types, including e_none and e_buy_energy, land here and are treated as always
        // active.
        return SystemType.e_none;
    }
}
