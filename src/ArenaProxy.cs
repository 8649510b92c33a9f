/*
 * Keeps the client's cached arena state and exchanges arena messages with the server through
 * NSocket. Public c2s_ methods build and send requests. The private s2c_ handlers registered in
 * Init store each reply in a field and broadcast a UI notification through
 * GlobalFunction.SendNotification. Several handlers depend on earlier calls: camp and reward
 * updates write into _info, which only s2c_get_arena_info fills, and a purchase reply reads the
 * slot remembered by c2s_buy_arena_product. Rank pages are cached in a fixed 100-slot array and
 * fetched again only after the refresh interval passes, while Clear drops this cached state.
 */
using System;
using System.Collections.Generic;
using NetProtocal;

public class ArenaProxy : Proxy<ArenaProxy>
{
	/// <summary>
	/// Last full arena snapshot; it stays null until the first s2c_get_arena_info reply, so members
	/// that write into it need that reply first.
	/// </summary>
	s2c_get_arena_info _info;
	List<pos_info> _goodsList;
	/// <summary>
	/// Value that left_times is set back to when a purchase of extra challenges succeeds.
	/// </summary>
	public readonly int timesLimit = 5; //挑战次数上限
	/// <summary>
	/// Indexed by rank minus one, so it holds ranks 1 to 100; a slot stays null until the page
	/// containing that rank arrives.
	/// </summary>
	p_arena_rank[] _rankList = new p_arena_rank[100];
	List<p_arena_player_info> _challengeList;
	/// <summary>
	/// Page numbers whose replies have arrived since the last cache wipe; a page listed here is not
	/// requested again.
	/// </summary>
	List<int> _rankRequestList = new List<int>();
	/// <summary>
	/// Minimum gap, in the units returned by GetServerTime, between the last rank update_time and a
	/// forced wipe of the rank cache.
	/// </summary>
	readonly int rankRefreshLimitTime = 600; //排行刷新时间限制
	List<p_arena_log> _recordList = new List<p_arena_log>();
	int lastRankRefreshTime = 0;
	/// <summary>
	/// Slot passed to the latest purchase request, read back by s2c_buy_arena_product to find which
	/// item to update.
	/// </summary>
	int c2s_buy_arena_product_param = 0;//购买竞技场商店物品记录

	public s2c_get_arena_info Info
	{
		get
		{
			return _info;
		}
	}
	public List<p_arena_player_info> ChallengeList
	{
		get
		{
			return _challengeList;
		}
	}
	public List<pos_info> GoodsList
	{
		get
		{
			return _goodsList;
		}
	}
	public p_arena_rank[] RankList
	{
		get
		{
			return _rankList;
		}
	}
	public List<p_arena_log> RecordList
	{
		get
		{
			return _recordList;
		}
	}

	/// <summary>
	/// Binds each server message number to the handler of the same name below, so replies are
	/// routed here only for the types listed.
	/// </summary>
	public override void Init()
	{
		RegisterNetMsg<s2c_arena_camp>(serviceNo.s2c_arena_camp, s2c_arena_camp);
		RegisterNetMsg<s2c_get_arena_info>(serviceNo.s2c_get_arena_info, s2c_get_arena_info);
		RegisterNetMsg<s2c_get_arena_challenge_list>(serviceNo.s2c_get_arena_challenge_list, s2c_get_arena_challenge_list);
		RegisterNetMsg<s2c_arena_challenge>(serviceNo.s2c_arena_challenge, s2c_arena_challenge);
		RegisterNetMsg<s2c_buy_arena_times>(serviceNo.s2c_buy_arena_times, s2c_buy_arena_times);
		RegisterNetMsg<s2c_arena_first_rank_reward>(serviceNo.s2c_arena_first_rank_reward, s2c_arena_first_rank_reward);
		RegisterNetMsg<s2c_get_arena_shop>(serviceNo.s2c_get_arena_shop, s2c_get_arena_shop);
		RegisterNetMsg<s2c_buy_arena_product>(serviceNo.s2c_buy_arena_product, s2c_buy_arena_product);
		RegisterNetMsg<s2c_refresh_arena_shop>(serviceNo.s2c_refresh_arena_shop, s2c_refresh_arena_shop);
		RegisterNetMsg<s2c_get_arena_log>(serviceNo.s2c_get_arena_log, s2c_get_arena_log);
		RegisterNetMsg<s2c_get_arena_rank>(serviceNo.s2c_get_arena_rank, s2c_get_arena_rank);
		RegisterNetMsg<s2c_get_arena_player_info>(serviceNo.s2c_get_arena_player_info, s2c_get_arena_player_info);
		RegisterNetMsg<s2c_21_refresh>(serviceNo.s2c_21_refresh, s2c_21_refresh);
		RegisterNetMsg<s2c_arena_be_challenge>(serviceNo.s2c_arena_be_challenge, s2c_arena_be_challenge);
	}
	#region c2s
	/// <summary>
	/// 设置竞技场阵容
	/// </summary>
	/// <param name="f">阵容信息</param>
	public void c2s_arena_camp(p_formation f)
	{
		// The formation is written into the cache before the request is sent, and an error reply
		// does not undo it.
		_info.formation = f;
		c2s_arena_camp data = new c2s_arena_camp()
		{
			formation = f
		};
		NSocket.GetInstance().SendData(serviceNo.c2s_arena_camp, data, true);
	}
	/// <summary>
	/// 获取初始化信息
	/// </summary>
	public void c2s_get_arena_info()
	{
		NSocket.GetInstance().SendData(serviceNo.c2s_get_arena_info, null, true);
	}
	/// <summary>
	/// 请求挑战列表
	/// </summary>
	/// <param name="isManual">is_refresh=1 手动刷新, 0 不是手动刷新</param>
	public void c2s_get_arena_challenge_list(bool isManual = false)
	{
		c2s_get_arena_challenge_list data = new c2s_get_arena_challenge_list()
		{
			is_refresh = isManual ? 1 : 0
		};
		NSocket.GetInstance().SendData(serviceNo.c2s_get_arena_challenge_list, data, true);
	}
	/// <summary>
	/// 挑战
	/// </summary>
	/// <param name="targetInfo">目标玩家：包括机器人</param>
	public void c2s_arena_challenge(p_arena_player_info targetInfo)
	{
		long playerId = targetInfo.player_id;
		List<long> list = new List<long>();
		// Only a positive player_id sends the major id plus every non-null partner id; for any
		// other id camp_id_list goes out empty while the rank is still sent.
		if (targetInfo.player_id > 0)
		{
			list.Add(targetInfo.player_module_info.major_info.major_id);
			for (int i = 0; i < targetInfo.player_module_info.partner_list.Count; i++)
			{
				if (targetInfo.player_module_info.partner_list[i] != null)
				{
					list.Add(targetInfo.player_module_info.partner_list[i].id);
				}
			}
		}

		c2s_arena_challenge data = new c2s_arena_challenge()
		{
			challenge_player_id = playerId,
			challenge_rank = targetInfo.rank,
			camp_id_list = list
		};
		NSocket.GetInstance().SendData(serviceNo.c2s_arena_challenge, data, false);
	}
	/// <summary>
	/// 购买挑战次数
	/// </summary>
	public void c2s_buy_arena_times()
	{
		c2s_buy_arena_times data = new c2s_buy_arena_times();
		NSocket.GetInstance().SendData(serviceNo.c2s_buy_arena_times, data, false);
	}
	/// <summary>
	/// 领取排名奖励
	/// </summary>
	/// <param name="reward_id">排名 rankId=第1名</param>
	public void c2s_arena_first_rank_reward(int reward_id)
	{
		c2s_arena_first_rank_reward data = new c2s_arena_first_rank_reward()
		{
			reward_id = reward_id
		};
		NSocket.GetInstance().SendData(serviceNo.c2s_arena_first_rank_reward, data, false);
	}
	/// <summary>
	/// 获取商店信息
	/// </summary>
	public void c2s_get_arena_shop()
	{
		NSocket.GetInstance().SendData(serviceNo.c2s_get_arena_shop, null, true);
	}
	/// <summary>
	/// 购买商品
	/// </summary>
	/// <param name="goodsPos">商品位置</param>
	public void c2s_buy_arena_product(int goodsPos)
	{
		c2s_buy_arena_product data = new c2s_buy_arena_product()
		{
			pos = goodsPos,
		};
		// Remembered for the reply handler; a second purchase sent before the first reply replaces
		// it.
		c2s_buy_arena_product_param = goodsPos;
		NSocket.GetInstance().SendData(serviceNo.c2s_buy_arena_product, data, false);
	}
	/// <summary>
	/// 主动刷新商店
	/// </summary>
	public void c2s_refresh_arena_shop()
	{
		c2s_refresh_arena_shop data = new c2s_refresh_arena_shop();
		NSocket.GetInstance().SendData(serviceNo.c2s_refresh_arena_shop, data, false);
	}
	/// <summary>
	/// 获取挑战记录
	/// </summary>
	public void c2s_get_arena_log()
	{
		NSocket.GetInstance().SendData(serviceNo.c2s_get_arena_log, null, true);
	}
	/// <summary>
	/// 取得指定(多个)页玩家的(排行版)信息
	/// </summary>
	/// <param name="page">页码 一行10条数据</param>
	public void c2s_get_arena_rank(int page)
	{
		//对时间间隔进行判定
		if (Singleton<TimerManager>.instance.GetServerTime() - lastRankRefreshTime >= rankRefreshLimitTime)
		{
			// Once the interval has passed (e.g. last update 1000 and server time 1650 gives 650
			// >= 600), the cached ranks and page list are wiped and the shop is requested again,
			// so the page below is fetched fresh.
			s2c_21_refresh(null);
		}

		// Only pages whose reply has arrived are listed, so this stops refetching pages already
		// cached.
		if (_rankRequestList.Contains(page)) return;
		c2s_get_arena_rank data = new c2s_get_arena_rank()
		{
			now_page = page
		};
		NSocket.GetInstance().SendData(serviceNo.c2s_get_arena_rank, data, true);
	}
	/// <summary>
	/// 取得特定玩家的信息
	/// </summary>
	/// <param name="playerId"></param>
	public void c2s_get_arena_player_info(long playerId)
	{
		c2s_get_arena_player_info data = new c2s_get_arena_player_info
		{
			player_id = playerId
		};
		NSocket.GetInstance().SendData(serviceNo.c2s_get_arena_player_info, data, true);
	}
	#endregion

	#region s2c
	void s2c_arena_camp(s2c_arena_camp s2c)
	{
		if (s2c.code != e_code.ok)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			return;
		}
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_formation, null);
	}
	void s2c_get_arena_info(s2c_get_arena_info s2c)
	{
		_info = s2c;
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_info, null);
	}
	void s2c_get_arena_challenge_list(s2c_get_arena_challenge_list s2c)
	{
		if (s2c.code != e_code.ok)
		{
			// On failure the tip fills config string 1076 with the server's left_second value, and
			// the cached list is left as it was.
			GlobalFunction.ShowTipsWords(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1076), s2c.left_second));
			return;
		}
		_challengeList = s2c.arena_player_list;
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_challenge_list, null);
	}
	void s2c_arena_challenge(s2c_arena_challenge s2c)
	{
		// These three codes are handled apart from other errors: after the message the challenge
		// list is requested again without the manual-refresh flag.
		if (s2c.code == e_code.e_arena_data_expired || s2c.code == e_code.e_arena_challenge_rank_change || s2c.code == e_code.e_arena_challenge_camp_change)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			c2s_get_arena_challenge_list(false);//挑战失败了， 更新挑战列表
			return;
		}
		if (s2c.code != e_code.ok)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			return;
		}
		// A successful challenge only calls Main.AddWaitOther here; no cached field changes.
		Main.AddWaitOther();
	}
	void s2c_buy_arena_times(s2c_buy_arena_times s2c)
	{
		if (s2c.code != e_code.ok)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			return;
		}
		// The remaining count is set to the limit, not increased: with 2 left, a successful
		// purchase makes it 5.
		_info.left_times = timesLimit;
		_info.have_buy_times++;
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_buy_times, null);
	}
	void s2c_arena_first_rank_reward(s2c_arena_first_rank_reward s2c)
	{
		if (s2c.code != e_code.ok)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			return;
		}
		_info.reward_id_list.Add(s2c.reward_id);
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_reward, null);
	}
	void s2c_get_arena_shop(s2c_get_arena_shop s2c)
	{
		_goodsList = s2c.info;
		// Positions are renumbered on every full shop load because pos is not part of the server
		// message.
		SetGoodsPos();
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_shop, null);
	}
	/// <summary>
	/// Gives each item a 1-based position in list order, e.g. the third item gets pos 3, the value
	/// c2s_buy_arena_product later sends.
	/// </summary>
	void SetGoodsPos()
	{
		for (int i = 0; i < _goodsList.Count; i++)
		{
			_goodsList[i].pos = i + 1;
		}
	}

	void s2c_buy_arena_product(s2c_buy_arena_product s2c)
	{
		if (s2c.code != e_code.ok)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			return;
		}
		// pos is 1-based, so slot 3 is index 2; only that item's state changes to 1, without
		// reloading the shop.
		_goodsList[c2s_buy_arena_product_param-1].state = 1;
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_shop, null);
	}
	void s2c_refresh_arena_shop(s2c_refresh_arena_shop s2c)
	{
		if (s2c.code != e_code.ok)
		{
			ErrorMsg.ShowErrMsg(s2c.code);
			return;
		}
		_goodsList = s2c.info;
		SetGoodsPos();
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_shop, null);
	}
	void s2c_get_arena_log(s2c_get_arena_log s2c)
	{
		_recordList = s2c.log_list;
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_record, null);
	}
	void s2c_get_arena_rank(s2c_get_arena_rank s2c)
	{
		var list = s2c.rank_player_list;
		for (int i = 0; i < list.Count; i++)
		{
			// Each player goes into the slot for its rank, so pages can arrive in any order; rank
			// 11 lands at index 10.
			_rankList[list[i].rank - 1] = list[i];
		}
		_rankRequestList.Add(s2c.now_page);
		// The refresh interval is measured from the update time of the most recently received
		// page.
		lastRankRefreshTime = s2c.update_time;
		GlobalFunction.SendNotification(ENotificationIDs.ui_arena_rank, null);
	}
	void s2c_get_arena_player_info(s2c_get_arena_player_info s2c)
	{
		ui_arena_partnerinformation.OpenPanel(null, new ui_arena_partnerinformation.PanelParam
		{
			card_type = ui_arena_main.partnerCardBtn.CardType.otherActor,
			player_module_info = s2c.arena_player_info.player_module_info
		});
	}
	void s2c_21_refresh(s2c_21_refresh s2c)
	{
		// Drops every cached rank and page record so later rank requests refetch, then asks for
		// the shop again; c2s_get_arena_rank also calls this with null.
		Array.Clear(_rankList, 0, 100);
		_rankRequestList.Clear();
		c2s_get_arena_shop();
	}
	void s2c_arena_be_challenge(s2c_arena_be_challenge s2c)
	{
		// Being challenged only raises the e_rank red point.
		Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_rank, 0L);
	}
	#endregion

	/// <summary>
	/// Leaves _info and _goodsList null so they need their server replies again; the remembered
	/// purchase slot is kept.
	/// </summary>
	public override void Clear()
	{
		_info = null;
		_goodsList = null;
		_challengeList = new List<p_arena_player_info>();
		_rankList = new p_arena_rank[100];
		_rankRequestList = new List<int>();
		_recordList = new List<p_arena_log>();
		lastRankRefreshTime = 0;
	}
}
