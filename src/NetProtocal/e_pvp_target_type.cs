namespace NetProtocal
{
    /// <summary>
    /// Kind of unit in a c_pvp_pos entry of the global duel lineup; the entry's type field holds
    /// the number, so the numbers must match the server.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_pvp_target_type")]
    public enum e_pvp_target_type
    {

        [global::ProtoBuf.ProtoEnum(Name = @"e_pvp_target_type_major", Value = 1)]
        e_pvp_target_type_major = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"e_pvp_target_type_partner", Value = 2)]
        e_pvp_target_type_partner = 2
    }
}
