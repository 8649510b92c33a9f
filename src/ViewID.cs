/// <summary>
/// Sub-panels that ui_role opens. ToString() gives the member's name, which is the prefab and
/// panel class name.
/// </summary>
public enum ViewID
{
    ui_role,
    ui_role_change,
    ui_partner_upgrade,
    ui_role_skin,
    ui_part_equipment,
    ui_partner_awake,
}
