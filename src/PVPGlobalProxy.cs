/// <summary>
/// Connects the global PvP join and leave flow to PVPGlobalManager. Init initializes the manager
/// before it registers the two result handlers, so a reply only reaches the manager after it has
/// been initialized. Each handler logs the result code and passes it on. The join request places
/// the major character at position 1 and then the partners, in list order.
/// </summary>
internal class PVPGlobalProxy : Proxy<PVPGlobalProxy>
{
	public PVPGlobalProxy()
	{
	}

	public override void Init()
	{
		PVPGlobalManager.instance.Init();

		RegisterNetMsg<NetProtocal.s2c_pvp_global_join_result>(NetProtocal.serviceNo.s2c_pvp_global_join_result, s2c_pvp_global_join_result);
		RegisterNetMsg<NetProtocal.s2c_pvp_global_leav_result>(NetProtocal.serviceNo.s2c_pvp_global_leav_result, s2c_pvp_global_leav_result);
	}

	void s2c_pvp_global_join_result(NetProtocal.s2c_pvp_global_join_result s2c)
    {
        UnityEngine.Debug.Log("PVP Global Join Result:" + s2c.result);
        PVPGlobalManager.instance.OnPVPJoinResult(s2c.result, s2c.srv_pvp_id);
    }

    void s2c_pvp_global_leav_result(NetProtocal.s2c_pvp_global_leav_result s2c)
    {
        UnityEngine.Debug.Log("PVP Global Leave Result:" + s2c.result);
        PVPGlobalManager.instance.OnPVPLeaveResult(s2c.result);
    }

	public void c2s_pvp_global_join(long majorId, System.Collections.Generic.List<long> parnterIds)
    {
        NetProtocal.c_pvp_pos posm = new NetProtocal.c_pvp_pos();
        posm.id = majorId;
        posm.type = (int)(NetProtocal.e_pvp_target_type.e_pvp_target_type_major);
        posm.pos = 1;
        NetProtocal.c_pvp_pos posp;
        System.Collections.Generic.List<NetProtocal.c_pvp_pos> poses = new System.Collections.Generic.List<NetProtocal.c_pvp_pos>();
        poses.Add(posm);
        // Partner i (counting from 1) goes to position i+1. For example, partners [a, b] put a at
        // 2 and b at 3, after the major at 1. An empty list sends only the major.
        for(int i = 1;i <= parnterIds.Count;i++)
        {
            posp = new NetProtocal.c_pvp_pos();
            posp.id = parnterIds[i-1];
            posp.type = (int)(NetProtocal.e_pvp_target_type.e_pvp_target_type_partner);
            posp.pos = 1 + i;
            poses.Add(posp);
        }
        NetProtocal.c2s_pvp_global_join send = new NetProtocal.c2s_pvp_global_join();
        send.pvp_poses = poses;
        NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_pvp_global_join, send, true);
    }

    public void c2s_pvp_global_leav()
    {
        NetProtocal.c2s_pvp_global_leav leav = new NetProtocal.c2s_pvp_global_leav();
        NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_pvp_global_leav, leav, true);
    }
}
