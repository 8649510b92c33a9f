namespace SystemActiveStruct
{
    /// <summary>
    /// Condition kinds of the SystemActive table columns Condition1..3. e_none must be 0, an empty
    /// slot. The code gives no other number, so the rest follow in the order
    /// SystemActiveItem.CheckCondition lists them, and the table must use these numbers.
    /// </summary>
    public enum SystemAvticveCondition
    {
        e_none = 0,
        e_task = 1,
        e_trigger = 2,
        e_player_lv = 3,
        e_guide = 4,
    }
}
