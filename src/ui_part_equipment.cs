/*
 * Drives the partner equipment page. The right side shows six worn-equipment slots with either a
 * summed attribute list or a suit list; the left side shows a bag list you can filter and sort; an
 * upgrade view feeds selected bag equipment into one piece and previews the result. Start caches
 * the UI nodes, builds four object pools, resets the panels and subscribes to notifications, and
 * the refresh methods depend on all of that having run. Clicks either open tips panels or send
 * equip, unequip and upgrade requests through BagProxy, and notification handlers rebuild the
 * affected lists. Upgrade state lives in _curLvUpInfo, selectedItemList and newLevel, and
 * RefreshLevelUpInfo recomputes it after every selection change.
 */
using System;using System.Collections.Generic;using System.Linq;using Assets.Game.Proxy;using Assets.Game.Proxy.Bag;using Assets.Game.Proxy.Player;using Assets.Component.UICustom;using NetProtocal;using DG.Tweening;using TDStruct;using UnityEngine;using UnityEngine.UI;using TMPro;using Assets.Scripts.Component;
class ui_part_equipment : MonoBehaviour {
  public ui_role parentPanel;
  TextMeshProUGUI b_fabaoNumTxt;
  Button b_sortBtn;
  Transform b_downArrow;
  Transform b_attrib;
  Transform b_suit;
  TextMeshProUGUI b_suitTxt;
  Transform b_t_equipItem;
  Transform b_t_suitItem;
  Transform equipItemGrid;
  YYUIWarpContent equipScrollView;
  Button b_switchBtn;
  Transform b_leftPanel;
  Transform b_rightPanel;
  Button b_rightBottomLeftBtn;
  Button b_rightBottomRightBtn;
  Transform b_fabaoList;
  Transform b_levelUpLeft;
  Transform b_levelUpRight;
  Image b_yellowBar;
  Image b_blueBar;
  RawImage b_suitIcon;
  Transform b_suitGrid;
  Button b_starSortBtn;
  Button b_levelSortBtn;
  Transform b_levelUpRightGrid;
  Transform b_t_attribTxt;
  TextMeshProUGUI b_levelupTips;
  Transform b_t_mainAttribTxt;
  Transform b_mainAttribGrid;
  Transform b_partnerIcon;
  Button b_levelUpBtn;
  Transform b_levelUpBg;
  Button b_cofirmBtn;
  Transform lvUpequipItemGrid;
  YYUIWarpContent lvUpScrollView;
  Transform b_red_point;
  /// <summary>
  /// Ids of bag equipment chosen as upgrade material. RefreshLvUpBagEquipList restores each row's
  /// Selected flag from this list, and RefreshLevelUpInfo sums the exp and cost of these ids.
  /// </summary>
  List<int> selectedItemList = new  List<int>();
  //页签
  List<Button> pageBtnList = new  List<Button>(6);
  /// <summary>
  /// True means the bag list is sorted descending on every key of GetSortOrderValue1;
  /// OnClickSortBtn toggles it.
  /// </summary>
  bool curSortOrlder = true;
  /// <summary>
  /// 0 shows every part; a value from 1 to 6 keeps only equipment whose cfg.Part equals it.
  /// </summary>
  int curPageIndex;
  /// <summary>
  /// Level the upgrade preview reaches with the current selection. RefreshLevelUpInfo sets it, and
  /// OnClickedLvUpBagItem uses it to refuse more material once the top level is reached.
  /// </summary>
  int newLevel;
  /// <summary>
  /// True sorts upgrade material by star descending; levelSortOrlder does the same for exp.
  /// GetSortOrderValue2 reads both.
  /// </summary>
  bool starSortOrlder = true;
  bool levelSortOrlder = true;
  readonly string pageBtnEnablePic = "ui_huoban_fabao_bag_button_fenye01";
  readonly string pageBtnDisablePic = "ui_huoban_fabao_bag_button_fenye03";
  //当前右边所选装备
  EquipmentInfo _curSelectedEquipItemInfo;
  /// <summary>
  /// Equipment shown in the upgrade view, or null outside it. OnClickBack only reads it while that
  /// view is active.
  /// </summary>
  EquipmentInfo _curLvUpInfo;
  //套装
  PoolManager.PoolGroup equipSuitPoolGroup;
  PoolManager.PrefabPool equipSuitItemPool;
  //升级人物属性
  PoolManager.PoolGroup attribTextPoolGroup;
  PoolManager.PrefabPool attribTextPool;
  //升级后属性展示
  PoolManager.PoolGroup attribTextLvUpPoolGroup;
  PoolManager.PrefabPool attribTextLvUpPool;
  //主属性
  PoolManager.PoolGroup mainAttribTextPoolGroup;
  PoolManager.PrefabPool mainAttribTextPool;
  public bool LeftPanelActive {
    get {return  b_leftPanel.gameObject.activeSelf;}
    set {b_leftPanel.gameObject.SetActive(value);}
  }
  public bool UpgradePanelActive {
    get {return  b_levelUpLeft.gameObject.activeSelf;}
  }
  /// <summary>
  /// Handles the back action. From the upgrade view of a piece with PartnerId 0, it returns to the
  /// bag list. Otherwise it clears the equipment red point and resets to the worn-equipment view.
  /// The &amp;&amp; short-circuits, so _curLvUpInfo is only dereferenced while the upgrade view is
  /// open. Always returns true.
  /// </summary>
  public bool OnClickBack() {
    if (b_levelUpLeft.gameObject.activeSelf && _curLvUpInfo.PartnerId == 0) {
      ClearAllBagItemSelected();
      b_leftPanel.gameObject.SetActive(true);
      b_rightPanel.gameObject.SetActive(true);
      b_levelUpLeft.gameObject.SetActive(false);
      b_levelUpRight.gameObject.SetActive(false);
      transform.parent.Find("b_right_top_bg").gameObject.SetActive(false);
      b_levelUpBg.gameObject.SetActive(false);
      ShowPartnerIcon(true);
      _curLvUpInfo = null;
      _curSelectedEquipItemInfo = null;
      RefreshBagEquipList();
    } else {
      Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_partner_equip,0);
      ResetAllPanelState();
    }
    return true;
  }
  /// <summary>
  /// Every node is resolved by a fixed hierarchy path, so the prefab's child names and nesting must
  /// match these strings. Order matters here: slot components must exist before RefreshEquipList
  /// assigns Info, and the pools must exist before OnRefreshPanel spawns into them.
  /// </summary>
  public void Start() {
    b_leftPanel = transform.Find("left");
    b_fabaoNumTxt = b_leftPanel.Find("panel/count/b_fabaoNumTxt").GetComponent<TextMeshProUGUI>();
    b_sortBtn = b_leftPanel.Find("panel/b_sortBtn").GetComponent<Button>();
    b_downArrow = b_leftPanel.Find("panel/b_sortBtn/b_downArrow");
    equipItemGrid = b_leftPanel.Find("panel/Scroll View/Viewport/Content");
    equipScrollView = b_leftPanel.Find("panel/Scroll View").GetComponent<YYUIWarpContent>();

    b_rightPanel = transform.Find("right");
    b_switchBtn = b_rightPanel.Find("b_switchBtn").GetComponent<Button>();
    b_partnerIcon = b_rightPanel.Find("b_t_mat_item");
    b_rightBottomLeftBtn = b_rightPanel.Find("bottom/leftBtn").GetComponent<Button>();
    b_rightBottomRightBtn = b_rightPanel.Find("bottom/rightBtn").GetComponent<Button>();
    b_attrib = b_rightPanel.Find("bottom/attribute");
    b_suit = b_rightPanel.Find("bottom/b_suit");
    b_suitTxt = b_rightPanel.Find("bottom/b_suit/b_suitTxt").GetComponent<TextMeshProUGUI>();
    b_suitGrid = b_suit.Find("grid");
    b_fabaoList = b_rightPanel.Find("b_fabaoList");
    b_mainAttribGrid = b_rightPanel.Find("bottom/attribute/Scroll View/Viewport/Content");

    b_levelUpLeft = transform.Find("levelUpLeft");
    b_levelUpRight = transform.Find("levelUpRight");
    lvUpequipItemGrid = b_levelUpLeft.Find("panel/Scroll View/Viewport/Content");
    lvUpScrollView = b_levelUpLeft.Find("panel/Scroll View").GetComponent<YYUIWarpContent>();
    b_starSortBtn = b_levelUpLeft.Find("panel/b_starSortBtn").GetComponent<Button>();
    b_levelSortBtn = b_levelUpLeft.Find("panel/b_levelSortBtn").GetComponent<Button>();
    b_levelUpRightGrid = b_levelUpRight.Find("panel/layout/grid");
    b_suitIcon = b_levelUpRight.Find("b_suitIcon").GetComponent<RawImage>();
    b_levelUpBtn = b_levelUpRight.Find("b_levelUpBtn").GetComponent<Button>();
    b_levelupTips = b_levelUpRight.Find("panel/layout/b_levelupTips").GetComponent<TextMeshProUGUI>();

    b_levelUpBg = transform.Find("levelUpBg");
    b_cofirmBtn = b_levelUpBg.Find("panel/b_confirmBtn").GetComponent<Button>();
    b_yellowBar = b_levelUpBg.Find("panel/progressBar/b_yellowBar").GetComponent<Image>();
    b_blueBar = b_levelUpBg.Find("panel/progressBar/b_blueBar").GetComponent<Image>();
    {
      ui_equipItem item;
      // Each of the six slots gets a ui_equipItem. Init(null) caches the slot's child nodes and
      // shows it empty, and this must happen before any Info assignment.
      for (int i = 0;i < 6;i++) {
        item = b_fabaoList.GetChild(i).gameObject.AddComponent<ui_equipItem>();
        item.Init(null);
      }
    }
    b_t_equipItem = transform.Find("template/b_t_equipItem");
    b_t_suitItem = transform.Find("template/b_t_suitItem");
    b_t_attribTxt = transform.Find("template/b_t_attribTxt");
    b_t_mainAttribTxt = transform.Find("template/b_t_mainAttr");

    // Each PrefabPool is registered under its own named group. Spawn later takes the prefab
    // transform and a parent, and DespawnAll on a group clears only that group's rows.
    equipSuitPoolGroup = PoolManager.PoolManager.groups.Create("ui_part_equipSuitItem");
    equipSuitItemPool = new PoolManager.PrefabPool();
    equipSuitItemPool.logMessages = false;
    equipSuitItemPool.prefab = b_t_suitItem.transform;
    equipSuitPoolGroup.CreatePool(equipSuitItemPool);

    attribTextPoolGroup = PoolManager.PoolManager.groups.Create("ui_part_attribTextItem");
    attribTextPool = new PoolManager.PrefabPool();
    attribTextPool.logMessages = false;
    attribTextPool.prefab = b_t_attribTxt.transform;
    attribTextPoolGroup.CreatePool(attribTextPool);

    attribTextLvUpPoolGroup = PoolManager.PoolManager.groups.Create("ui_part_attribTextLvUpItem");
    attribTextLvUpPool = new PoolManager.PrefabPool();
    attribTextLvUpPool.logMessages = false;
    attribTextLvUpPool.prefab = b_t_attribTxt.transform;
    attribTextLvUpPoolGroup.CreatePool(attribTextLvUpPool);

    mainAttribTextPoolGroup = PoolManager.PoolManager.groups.Create("ui_mainAttribTxt");
    mainAttribTextPool = new PoolManager.PrefabPool();
    mainAttribTextPool.logMessages = false;
    mainAttribTextPool.prefab = b_t_mainAttribTxt.transform;
    mainAttribTextPoolGroup.CreatePool(mainAttribTextPool);

    // Reset runs before events are wired. Its SetRedPoint call looks up b_red_point, which
    // OnClickSwitchBtn reads later.
    ResetAllPanelState();
    AddComponentEvents();
    RegNotifacationAndHandler();
    OnRefreshPanel();
  }
  /// <summary>
  /// Page tab i and slot i are wired in one loop, so both pageTitle and b_fabaoList need at least
  /// six children. The result background and its confirm button share OnClickConfirmBtn.
  /// </summary>
  public  void AddComponentEvents() {
    Utility.SetButtonEvent(b_sortBtn, OnClickSortBtn);
    Button btn;
    for (int i = 0;i < 6;i++) {
      // Tab names must end in their page digit, because OnClickPageBtn parses the last character.
      btn = b_leftPanel.Find("panel/pageTitle").GetChild(i).GetComponent<Button>();
      pageBtnList.Add(btn);
      Utility.SetButtonEvent(btn, OnClickPageBtn);
      Utility.SetButtonEvent( b_fabaoList.GetChild(i).Find("hotArea").GetComponent<Button>(), OnClickEquipItemBtn);
    }
    Utility.SetButtonEvent(b_rightBottomLeftBtn, OnShowAttrib);
    Utility.SetButtonEvent(b_rightBottomRightBtn, OnShowSuit);
    Utility.SetButtonEvent(b_switchBtn, OnClickSwitchBtn);
    Utility.SetButtonEvent(b_levelUpBtn, OnClickLevelUpBtn);
    Utility.SetButtonEvent(b_cofirmBtn, OnClickConfirmBtn);
    Utility.SetButtonEvent(b_levelUpBg.GetComponent<Button>(), OnClickConfirmBtn);
    Utility.SetButtonEvent(b_starSortBtn, OnClickStarSortBtn);
    Utility.SetButtonEvent(b_levelSortBtn, OnClickLevelSortBtn);
  }
  /// <summary>
  /// All of these are removed in OnDestroy through RemoveObserver(this). ALL_INFO_UPDATE refreshes
  /// whichever side is visible, and the ui_bag handlers rebuild lists after bag changes.
  /// </summary>
  public void RegNotifacationAndHandler() {
    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_tips_equip_level_up, ShowLevelUp);
    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_tips_equip_item, EquipItem);
    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_tips_equip_item_close, ClearAllBagItemSelected);

    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_bag_equip_item, OnEquipItemBack);
    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_bag_upequip_item, OnUnEquipItemBack);
    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_bag_update_item_list, OnUpdateItemList);
    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_bag_item_level_up, OnLevelUpBack);
    Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ALL_INFO_UPDATE, OnRefreshPanel);
  }
  /// <summary>
  /// Returns to the default worn-equipment view. The bag and upgrade panels are hidden, the switch
  /// button is shown, the attribute tab is selected and the upgrade state is cleared. The bag page
  /// filter and the sort flags are kept.
  /// </summary>
  public void ResetAllPanelState() {
    b_leftPanel.gameObject.SetActive(false);
    b_rightPanel.gameObject.SetActive(true);
    b_suitTxt.gameObject.SetActive(false);
    b_levelUpLeft.gameObject.SetActive(false);
    b_levelUpRight.gameObject.SetActive(false);
    transform.parent.Find("b_right_top_bg").gameObject.SetActive(false);
    b_levelUpBg.gameObject.SetActive(false);
    ShowPartnerIcon(false);
    parentPanel.Show_b_partner_lihui(true);
    _curLvUpInfo = null;
    _curSelectedEquipItemInfo = null;
    SetArrowVisable();
    OnShowAttrib();
    SetRedPoint();
  }
  /// <summary>
  /// Takes an optional object so it can serve as a notification handler. Only visible panels are
  /// rebuilt, so a hidden panel must be refreshed when it is shown, as OnClickSwitchBtn does.
  /// </summary>
  public void OnRefreshPanel(object obj = null) {
    if (b_leftPanel.gameObject.activeSelf) {
      RefreshBagEquipList();
    }
    if (b_rightPanel.gameObject.activeSelf) {
      RefreshEquipList();
      RefreshSuitList();
    }
  }
  /// <summary>
  /// Orders by star descending, then suit id descending, part ascending and goods id descending.
  /// </summary>
  void CommonSort(List<EquipmentInfo> list) {
    list.Sort((EquipmentInfo info1, EquipmentInfo info2) => {
      if (info1.cfg.Star == info2.cfg.Star) {
        if (info1.cfg.Suit_id == info2.cfg.Suit_id) {
          if (info1.cfg.Part == info2.cfg.Part) {
            return  info2.cfg.Goods_id.CompareTo(info1.cfg.Goods_id);
          }
          return  info1.cfg.Part.CompareTo(info2.cfg.Part);
        }
        return  info2.cfg.Suit_id.CompareTo(info1.cfg.Suit_id);
      }
      return  info2.cfg.Star.CompareTo(info1.cfg.Star);
    });
  }
  /// <summary>
  /// Ascending comparison on isNew, Exp, Star, Suit_id, Part, Goods_id and finally id. Each key is
  /// consulted only when all earlier keys tie, and the id tiebreak makes the order total. Swapping
  /// the arguments reverses every key at once.
  /// </summary>
  int GetSortOrderValue1(EquipmentInfo info1, EquipmentInfo info2) {
    if (info1.isNew == info2.isNew) {
      if (info1.Exp == info2.Exp) {
        if (info1.cfg.Star == info2.cfg.Star) {
          if (info1.cfg.Suit_id == info2.cfg.Suit_id) {
            if (info1.cfg.Part == info2.cfg.Part) {
              if (info1.cfg.Goods_id == info2.cfg.Goods_id) {
                return  info1.id.CompareTo(info2.id);
              }
              return  info1.cfg.Goods_id.CompareTo(info2.cfg.Goods_id);
            }
            return  info1.cfg.Part.CompareTo(info2.cfg.Part);
          }
          return  info1.cfg.Suit_id.CompareTo(info2.cfg.Suit_id);
        }
        return  info1.cfg.Star.CompareTo(info2.cfg.Star);
      }
      return  info1.Exp.CompareTo(info2.Exp);
    }
    return  info1.isNew.CompareTo(info2.isNew);
  }
  /// <summary>
  /// Unlike GetSortOrderValue1, only the first two keys follow the toggles: Star descending while
  /// starSortOrlder is true, then Exp descending while levelSortOrlder is true. Remaining ties fall
  /// back to ascending suit, part, goods id and id. Example: stars 5 and 5 with exp 300 and 100 and
  /// levelSortOrlder true return 100.CompareTo(300), which is negative, so the 300-exp piece sorts
  /// first.
  /// </summary>
  int GetSortOrderValue2(EquipmentInfo info1, EquipmentInfo info2) {
    if (info1.cfg.Star == info2.cfg.Star) {
      if (info1.Exp == info2.Exp) {
        if (info1.cfg.Suit_id == info2.cfg.Suit_id) {
          if (info1.cfg.Part == info2.cfg.Part) {
            if (info1.cfg.Goods_id == info2.cfg.Goods_id) {
              return  info1.id.CompareTo(info2.id);
            }
            return  info1.cfg.Goods_id.CompareTo(info2.cfg.Goods_id);
          }
          return  info1.cfg.Part.CompareTo(info2.cfg.Part);
        }
        return  info1.cfg.Suit_id.CompareTo(info2.cfg.Suit_id);
      }
      if (!levelSortOrlder) {
        return info1.Exp.CompareTo(info2.Exp);
      }
      return info2.Exp.CompareTo(info1.Exp);
    }
    if (!starSortOrlder) {
      return  info1.cfg.Star.CompareTo(info2.cfg.Star);
    }
    return  info2.cfg.Star.CompareTo(info1.cfg.Star);
  }
  /// <summary>
  /// Rebuilds the left bag list from BagProxy: sorted, filtered by curPageIndex, then bound to the
  /// recycling scroll view. The scroll view's callback fills whichever pooled row is shown for a
  /// given index.
  /// </summary>
  void RefreshBagEquipList() {
    Utility.RemoveAllChild(equipItemGrid);
    List<EquipmentInfo> list = Proxy<BagProxy>.Instance.GetEquipmentList();
    // With curSortOrlder true the arguments are swapped, which gives descending order: new items
    // first, then higher exp, higher star and so on.
    list.Sort((EquipmentInfo info1, EquipmentInfo info2) => {
      if (!curSortOrlder) {
        return GetSortOrderValue1(info1, info2);
      }
      return GetSortOrderValue1(info2, info1);
    });
    YYUIWarpContent scrollView = equipScrollView;
    List<EquipmentInfo> filtList = new  List<EquipmentInfo>(list.Count);
    for (int i = 0; i < list.Count; i++) {
      // Example: with curPageIndex 3 only cfg.Part 3 survives; with 0 the condition is false and
      // everything passes.
      if (curPageIndex > 0 && list[i].cfg.Part != curPageIndex) {
        continue;
      }
      filtList.Add(list[i]);
    }
    // With nothing to show the scroll view is not re-initialised, but the count text below still
    // updates to 0.
    if (filtList.Count > 0) {
      scrollView.Init(filtList.Count, (GameObject obj, int index) => {
        b_t_equipItemSuitAngle item = obj.GetComponent<b_t_equipItemSuitAngle>();
        item.id = filtList[index].id;
        Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedBagItem);
        item.transform.SetAsLastSibling();
        item.Selected = false;
        // A row's own red point is consulted only when the page-level flag for id 0 is set;
        // otherwise the row's red point object is not touched.
        bool isRed = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_equip,0);
        if (isRed) {
          isRed = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_equip,item.id);
          item.transform.Find("b_red_point").gameObject.SetActive(isRed);
        }
        // GuideUICreateBind is added once per row object, and reused rows keep theirs.
        GuideUICreateBind bindComp = item.gameObject.GetComponent<GuideUICreateBind>();
        if (bindComp == null) {
          item.gameObject.AddComponent<GuideUICreateBind>();
        }
      }, null, true);
    }
    b_fabaoNumTxt.text = filtList.Count.ToString();
  }
  /// <summary>
  /// Builds the material list for the upgrade view. It requires _curLvUpInfo and leaves that piece
  /// itself out. Pass false to keep the current material selection, as the sort buttons do.
  /// </summary>
  void RefreshLvUpBagEquipList(bool clear_all_select = true) {
    Utility.RemoveAllChild(lvUpequipItemGrid);
    List<EquipmentInfo> list = Proxy<BagProxy>.Instance.GetEquipmentList();
    if (clear_all_select) {
      selectedItemList.Clear();
    }
    list.Sort((EquipmentInfo info1, EquipmentInfo info2) => {
      return GetSortOrderValue2(info1, info2);
    });
    YYUIWarpContent scrollView = lvUpScrollView;
    List<EquipmentInfo> filtList = new  List<EquipmentInfo>(list.Count);
    for (int i = 0; i < list.Count; i++) {
      if (_curLvUpInfo.id == list[i].id) {
        continue;
      }
      filtList.Add(list[i]);
    }
    scrollView.Init(filtList.Count, (GameObject obj, int index) => {
      b_t_equipItemSuitAngle item = obj.GetComponent<b_t_equipItemSuitAngle>();
      item.id = filtList[index].id;
      Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedLvUpBagItem);
      item.transform.SetAsLastSibling();
      // Selection is restored from selectedItemList because rows are recycled and rebound on every
      // refresh.
      item.Selected = selectedItemList.IndexOf(item.id) != -1;
    }, null, true);
    // Unlike the bag list, the scroll view is initialised even when there are zero items.
    b_levelUpLeft.Find("panel/count/b_fabaoNumTxt").GetComponent<TextMeshProUGUI>().text = filtList.Count.ToString();
  }
  /// <summary>
  /// Shows one pooled row per SuitInfo that BagProxy returns for the current partner, with
  /// b_suitTxt visible only when there are none. Rows are reused, so the component is added only if
  /// missing, and Init rewrites the row.
  /// </summary>
  void RefreshSuitList() {
    equipSuitPoolGroup.DespawnAll();
    List<SuitInfo> list = Proxy<BagProxy>.Instance.GetSuitList(parentPanel.m_cur_partner_id);
    b_suitTxt.gameObject.SetActive(list.Count == 0);
    Transform item;
    ui_equipSuitItem comp;
    for (int i = 0; i < list.Count; i++) {
      item = equipSuitPoolGroup.Spawn(b_t_suitItem.transform, b_suitGrid);
      comp = item.GetComponent<ui_equipSuitItem>();
      if (!comp) {
        comp = item.gameObject.AddComponent<ui_equipSuitItem>();
      }
      comp.Init(list[i]);
    }
  }
  //刷新身上装备
  void RefreshEquipList() {
    // Each worn piece goes into slot cfg.Part - 1, so Part must lie in 1..6. Slots still marked
    // true in clearList are emptied afterwards. Example: pieces with Part 2 and 5 mark indices 1
    // and 4, and the other four slots get Info null.
    List<EquipmentInfo> list = Proxy<BagProxy>.Instance.GetPartnerEquipList(parentPanel.m_cur_partner_id);
    bool[] clearList = {true,true,true,true,true,true};
    // No list means nothing is shown as worn: all six slots and the attribute grid are cleared.
    if (list == null) {
      ClearAllEquipItem(clearList);
      mainAttribTextPoolGroup.DespawnAll();
      return;
    }
    List<c_attr> totalList = new  List<c_attr>();
    List<c_attr> attribList;
    for (int i = 0;i < list.Count;i++) {
      b_fabaoList.GetChild(list[i].cfg.Part - 1).GetComponent<ui_equipItem>().Info = list[i];
      attribList = list[i].GetMainc_attrList(0);
      CombinAttribList(attribList,totalList);
      clearList[list[i].cfg.Part - 1] = false;
      attribList = list[i].GetSubc_attrList();
      CombinAttribList(attribList,totalList);
    }
    ClearAllEquipItem(clearList);
    mainAttribTextPoolGroup.DespawnAll();
    // Summed attributes are listed in attr_type order.
    totalList.Sort((c_attr info1,c_attr info2)=>{
      return  info1.attr_type.CompareTo(info2.attr_type);
    });
    Transform item; ui_mainAttribTxt comp;
    for (int i = 0;i < totalList.Count;i++) {
      item = mainAttribTextPoolGroup.Spawn(b_t_mainAttribTxt, b_mainAttribGrid);
      comp = item.GetComponent<ui_mainAttribTxt>();
      if (!comp) {
        comp = item.gameObject.AddComponent<ui_mainAttribTxt>();
      }
      comp.Init(totalList[i]);
    }
  }
  /// <summary>
  /// Merges by attr_type. A new type appends the source c_attr object itself; an existing type has
  /// the source value added into the entry already in desList, so that stored object changes.
  /// Example: attack 10 from one piece and attack 15 from another leave a single attack entry of
  /// 25.
  /// </summary>
  void CombinAttribList(List<c_attr> srcList,List<c_attr> desList) {
    int index;
    for (int i = 0;i < srcList.Count;i++) {
      index = desList.FindIndex((c_attr info)=>{ return info.attr_type == srcList[i].attr_type;});
      if (index == -1) {
        desList.Add(srcList[i]);
      } else {
        desList[index].attr_value += srcList[i].attr_value;
      }
    }
  }
  /// <summary>
  /// Empties slot i only where clearList[i] is true, and expects six entries.
  /// </summary>
  void ClearAllEquipItem(bool[] clearList) {
    ui_equipItem item;
    for (int i = 0;i < 6;i++) {
      if (!clearList[i]) {continue;}
      item = b_fabaoList.GetChild(i).GetComponent<ui_equipItem>();
      item.Info = null;
    }
  }
  /// <summary>
  /// The arrow's z rotation doubles as the toggle state. At 180 it flips back to 0 and descending
  /// order; at 0 it flips to 180 and ascending order.
  /// </summary>
  void OnClickSortBtn() {
    var rotateAngel = b_downArrow.localEulerAngles;
    if (rotateAngel.z > 0) {
      rotateAngel.z = 0;
      curSortOrlder = true;
    } else {
      rotateAngel.z = 180;
      curSortOrlder = false;
    }
    b_downArrow.localEulerAngles = rotateAngel;
    RefreshBagEquipList();
  }
  /// <summary>
  /// Same toggle as OnClickSortBtn, but on the arrow under the clicked button. It refreshes with
  /// false so chosen material stays selected.
  /// </summary>
  void OnClickStarSortBtn(Button btn) {
    var btnTransform = btn.transform;
    var rotateTrans = btnTransform.Find("b_downArrow");
    var rotateAngel = rotateTrans.localEulerAngles;
    if (rotateAngel.z > 0) {
      rotateAngel.z = 0;
      starSortOrlder = true;
    } else {
      rotateAngel.z = 180;
      starSortOrlder = false;
    }
    rotateTrans.localEulerAngles = rotateAngel;
    RefreshLvUpBagEquipList(false);
  }
  void OnClickLevelSortBtn(Button btn) {
    var btnTransform = btn.transform;
    var rotateTrans = btnTransform.Find("b_downArrow");
    var rotateAngel = rotateTrans.localEulerAngles;
    if (rotateAngel.z > 0) {
      rotateAngel.z = 0;
      levelSortOrlder = true;
    } else {
      rotateAngel.z = 180;
      levelSortOrlder = false;
    }
    rotateTrans.localEulerAngles = rotateAngel;
    RefreshLvUpBagEquipList(false);
  }
  /// <summary>
  /// Parses the page from the last character of the button name, so tab names must end in 1 to 6.
  /// The previous tab's sprite is reset first. Clicking the active tab clears the filter to 0; any
  /// other tab becomes active with the enabled sprite.
  /// </summary>
  void OnClickPageBtn(Button target) {
    int index = Int32.Parse(target.name.Last().ToString());
    ResetCurPageBtn();
    if (curPageIndex == index) {
      curPageIndex = 0;
    } else {
      curPageIndex = index;
      pageBtnList[index - 1].GetComponent<Image>().ChangeSprite(pageBtnEnablePic, null, false, true);
    }
    RefreshBagEquipList();
    ClearAllBagItemSelected();
  }
  void ResetCurPageBtn() {
    if (curPageIndex > 0) {
      pageBtnList[curPageIndex - 1].GetComponent<Image>().ChangeSprite(pageBtnDisablePic, null, false, true);
    }
  }
  /// <summary>
  /// An empty slot opens the bag filtered to that slot's part. A filled slot opens the tips panel
  /// for the worn piece with no comparison target.
  /// </summary>
  void OnClickEquipItemBtn(Button btn) {
    EquipmentInfo info = btn.transform.parent.GetComponent<ui_equipItem>().Info;
    if (info == null) {
      OnClickSwitchBtn(btn);
      return;
    }
    Singleton<ViewControl>.instance.SetClickScreenPos(btn.transform);
    var tipsInfo = new ui_tips.EquipTipsInfo();
    tipsInfo.partnerId = parentPanel.m_cur_partner_id;
    tipsInfo.srcEquip = info;
    tipsInfo.desEquip = null;
    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_tips", false, null, tipsInfo));
  }
  void OnShowAttrib() {
    isShowAttrib(true);
  }
  void OnShowSuit() {
    isShowAttrib(false);
  }
  /// <summary>
  /// Shows one of the two tabs and hides the button for the tab already shown, so the visible
  /// button always switches to the other tab.
  /// </summary>
  void isShowAttrib(bool isShow) {
    b_attrib.gameObject.SetActive(isShow);
    b_suit.gameObject.SetActive(!isShow);
    b_rightBottomLeftBtn.gameObject.SetActive(!isShow);
    b_rightBottomRightBtn.gameObject.SetActive(isShow);
  }
  /// <summary>
  /// Opens the bag list. When reached from a slot's hotArea, the slot object's name ends in its
  /// part number. Because curPageIndex was just set to 0, OnClickPageBtn selects that page instead
  /// of toggling it off. Example: a slot name ending in 4 selects tab child 3 and filters to part
  /// 4.
  /// </summary>
  void OnClickSwitchBtn(Button target) {
    int index = 0;
    ResetCurPageBtn();
    curPageIndex = 0;
    if (target.name == "hotArea") {
      _curSelectedEquipItemInfo = target.transform.parent.GetComponent<ui_equipItem>().Info;
      index = Int32.Parse(target.transform.parent.name.Last().ToString());
      Button btnTemp = b_leftPanel.Find("panel/pageTitle").GetChild(index - 1).GetComponent<Button>();
      OnClickPageBtn(btnTemp);
    }
    b_leftPanel.gameObject.SetActive(true);
    parentPanel.Show_b_bottom_left(false);
    parentPanel.Show_b_partner_lihui(false);
    ShowPartnerIcon(true);
    // Needed for the plain switch-button path, where no page click has refreshed the list.
    RefreshBagEquipList();
    if (b_red_point.gameObject.activeSelf) {
      b_red_point.gameObject.SetActive(false);
    }
    parentPanel.EquipRedPoint();
  }
  /// <summary>
  /// The switch button and the partner head icon are mutually exclusive. The icon path comes from
  /// the current partner's skin config; with no config entry the previous icon stays.
  /// </summary>
  void ShowPartnerIcon(bool isShow) {
    b_switchBtn.gameObject.SetActive(!isShow);
    b_partnerIcon.gameObject.SetActive(isShow);
    if (isShow) {
      PartnerInfo part = Proxy<PlayerProxy>.Instance.GetPartnerInfo(parentPanel.m_cur_partner_id);
      var skinTem = Singleton<PartnerSkinConfig>.instance.Get(part.SkinCfg.Skin_id);
      if (skinTem != null) {
        b_partnerIcon.Find("b_pos/mask/b_icon").GetComponent<RawImage>().ChangeRawImage(string.Format("headicon/{0}.png", skinTem.Icon));
      }
    }
  }
  void ClearAllPageBtn() {
    for (int i = 0;i < pageBtnList.Count;i++) {
      pageBtnList[i].GetComponent<Image>().ChangeSprite(pageBtnDisablePic, null, false, true);
    }
  }
  /// <summary>
  /// The notification parameter lets this serve as the ui_tips_equip_item_close handler.
  /// </summary>
  void ClearAllBagItemSelected(INotification notification = null) {
    b_t_equipItemSuitAngle item;
    for (int i = 0;i < equipItemGrid.childCount;i++) {
      item = equipItemGrid.GetChild(i).GetComponent<b_t_equipItemSuitAngle>();
      item.Selected = false;
    }
  }
  /// <summary>
  /// Single selection: every row is cleared before the clicked one is marked. A visible red point
  /// on the row is hidden and reported to RedPointProxy for that item id.
  /// </summary>
  void OnClickedBagItem(Button target) {
    ClearAllBagItemSelected();
    b_t_equipItemSuitAngle item = target.GetComponent<b_t_equipItemSuitAngle>();
    item.Selected = true;
    Transform red_point = item.transform.Find("b_red_point");
    if (red_point.gameObject.activeSelf) {
      red_point.gameObject.SetActive(false);
      Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_partner_equip,item.id);
    }
    Singleton<ViewControl>.instance.SetClickScreenPos(target.transform);
    var info = Proxy<BagProxy>.Instance.GetItemInfo(item.id) as EquipmentInfo;
    var tipsInfo = new ui_tips.EquipTipsInfo();
    tipsInfo.partnerId = parentPanel.m_cur_partner_id;
    tipsInfo.srcEquip = info;
    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_tips", false, null, tipsInfo));
  }
  /// <summary>
  /// Adding material is refused with a message once newLevel has reached the piece's top level;
  /// removing material is always allowed. The assignment inside the if toggles Selected and then
  /// branches on the new value.
  /// </summary>
  void OnClickedLvUpBagItem(Button target) {
    b_t_equipItemSuitAngle item = target.GetComponent<b_t_equipItemSuitAngle>();
    if (!item.Selected && newLevel >= _curLvUpInfo.GetTopLevel()) {
      GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1247));
      return;
    }
    if (item.Selected = !item.Selected) {
      if (selectedItemList.IndexOf(item.id) == -1) {
        selectedItemList.Add(item.id);
      }
    } else {
      int index = selectedItemList.IndexOf(item.id);
      if (index != -1) {
        selectedItemList.RemoveAt(index);
      }
    }
    RefreshLevelUpInfo();
  }
  /// <summary>
  /// Takes the chosen piece from the notification body. _curLvUpInfo must be set before
  /// RefreshLvUpBagEquipList, which excludes that piece from the material list and clears the
  /// previous selection.
  /// </summary>
  void ShowLevelUp(INotification notification) {
    ui_tips.EquipTipsInfo info = notification.Body as ui_tips.EquipTipsInfo;
    _curLvUpInfo = info.srcEquip;
    TrumpSuit data = Singleton<EquipSuitConfig>.instance.Get(_curLvUpInfo.cfg.Suit_id);
    b_suitIcon.ChangeRawImage(string.Format("item/{0}.png", data.Suit_icon));
    b_levelUpLeft.gameObject.SetActive(true);
    RefreshLvUpBagEquipList();
    RefreshLevelUpInfo();
    b_leftPanel.gameObject.SetActive(false);
    b_rightPanel.gameObject.SetActive(false);
    b_levelUpRight.gameObject.SetActive(true);
    transform.parent.Find("b_right_top_bg").gameObject.SetActive(true);
    parentPanel.Show_b_partner_lihui(false);
    parentPanel.Show_b_bottom_left(false);
    Image bar = b_levelUpRight.Find("panel/progressBar/b_blueBar").GetComponent<Image>();
    bar.fillAmount = 0;
  }
  /// <summary>
  /// Recomputes the upgrade preview from the selected material: total exp and cost, the level
  /// reached, the progress text, both bars and the attribute lines at that level. Example: if
  /// curLevelMinExp is 100 and curBarDes is 200, Exp 150 plus 100 material exp gives changeExp 250
  /// and addBarExp 150. The blue bar then tweens to 0.75, or to 1 if the level rises.
  /// </summary>
  void RefreshLevelUpInfo() {
    var lvList = selectedItemList;
    float addExp = 0;
    float costMoney = 0;
    //当前强化等级段
    float curLevelTopExp = Singleton<EquipLvConfig>.instance.GetNextLevelExp(_curLvUpInfo.cfg.Star, _curLvUpInfo.Level);
    float curLevelMinExp = Singleton<EquipLvConfig>.instance.GetNextLevelExp(_curLvUpInfo.cfg.Star, _curLvUpInfo.Level - 1);
    float curExp = _curLvUpInfo.GetCurLevelExp();
    //当前等级自身经验占的比
    float curBarDes = _curLvUpInfo.GetCurLevelTopExp() - curLevelMinExp;
    if (_curLvUpInfo.Level == Singleton<EquipLvConfig>.instance.GetTopLevel(1)) {   //满级当作Curexp满显示
      curExp = curBarDes = Singleton<EquipLvConfig>.instance.GetLevelMaxExp(_curLvUpInfo.cfg.Star, _curLvUpInfo.Level);
    }

    // Each selected id is looked up again in BagProxy, and its provided exp and cost are summed as
    // floats.
    for (int i = 0;i < lvList.Count;i++) {
      var equip = Proxy<BagProxy>.Instance.GetItemInfo(lvList[i]) as EquipmentInfo;
      addExp += equip.GetProvideExp();
      costMoney += equip.GetNeedLingShi();
    }
    int changeExp = _curLvUpInfo.Exp + (int)addExp;
    float addBarExp = changeExp - curLevelMinExp;
    newLevel = Singleton<EquipLvConfig>.instance.GetLevelByExp(_curLvUpInfo.cfg.Star, changeExp);
    int newMinExp = Singleton<EquipLvConfig>.instance.GetNextLevelExp(_curLvUpInfo.cfg.Star, newLevel - 1);
    int newMaxExp = Singleton<EquipLvConfig>.instance.GetNextLevelExp(_curLvUpInfo.cfg.Star, newLevel);

    // A zero upper bound means newLevel has no next level. The text then shows
    // newMinExp/newMinExp, a full segment.
    if (newMaxExp == 0) {
      changeExp = newMaxExp = newMinExp;
      newMinExp = 0;
    }

    //当前新强化等级段
    b_levelUpRight.Find("panel/progressBar/b_levelTxt").GetComponent<TextMeshProUGUI>().text = string.Format("{0}/{1}", newLevel, _curLvUpInfo.GetTopLevel());
    b_levelUpRight.Find("panel/progressBar/b_valueTxt").GetComponent<TextMeshProUGUI>().text = string.Format("{0}/{1}", changeExp - newMinExp, newMaxExp);
    b_levelUpRight.Find("panel/level/Text").GetComponent<TextMeshProUGUI>().text = _curLvUpInfo.Level.ToString();
    b_levelUpRight.Find("panel/level/Image/Text").GetComponent<TextMeshProUGUI>().text = newLevel.ToString();  //当前新功能等级
    // The cost shows white when the player's Lingshi covers it and red otherwise.
    b_levelUpRight.Find("cost/b_costTxt").GetComponent<TextMeshProUGUI>().text = string.Format("<color={1}>{0}</color>", costMoney, Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi >= costMoney ? "#FFFFFF" : "#FF0000");
    b_levelUpRight.Find("panel/progressBar/b_yellowBar").GetComponent<Image>().fillAmount = curExp / curBarDes;
    float value = newLevel > _curLvUpInfo.Level ? 1 : (addBarExp / curBarDes);
    Image bar = b_levelUpRight.Find("panel/progressBar/b_blueBar").GetComponent<Image>();
    // The blue bar tweens from its present fill over 1.5 s. The handle is kept in tweener so
    // OnClickConfirmBtn and OnDestroy can kill it.
    tweener = DOTween.To(() => bar.fillAmount, (float newValue) => {
      bar.fillAmount = newValue;
    }, value, 1.5f);
    attribTextPoolGroup.DespawnAll();
    Transform item; ui_attribTxt comp;
    // Main attributes are fetched for the preview level newLevel.
    var attribList = _curLvUpInfo.GetMainc_attrList(newLevel);
    for (int i = 0;i < attribList.Count;i++) {
      item = attribTextPoolGroup.Spawn(b_t_attribTxt.transform, b_levelUpRightGrid);
      comp = item.GetComponent<ui_attribTxt>();
      if (!comp) {
        comp = item.gameObject.AddComponent<ui_attribTxt>();
      }
      comp.Init(attribList[i]);
    }
    attribList = _curLvUpInfo.GetSubc_attrList();
    for (int i = 0;i < attribList.Count;i++) {
      item = attribTextPoolGroup.Spawn(b_t_attribTxt.transform, b_levelUpRightGrid);
      comp = item.GetComponent<ui_attribTxt>();
      if (!comp) {
        comp = item.gameObject.AddComponent<ui_attribTxt>();
      }
      // Setting new_value to -1 makes ui_attribTxt hide the new-value column for sub attributes.
      attribList[i].new_value = -1;
      comp.Init(attribList[i]);
    }
    // The tip line shows when the preview level has a random sub attribute.
    b_levelupTips.gameObject.SetActive(_curLvUpInfo.HasRandomSubAttrib(newLevel));
  }
  /// <summary>
  /// Steps to the next or previous partner with wrap-around, asks for the switch by notification,
  /// then refreshes this page. Example: with three partners, index 2 and b_rightArrow gives 0;
  /// index 0 and the other arrow gives 2.
  /// </summary>
  void OnChangePartner(Button tar) {
    List<PartnerInfo> partnerList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
    int partnerIndex = partnerList.FindIndex((PartnerInfo info)=>{return  info.id == parentPanel.m_cur_partner_id;});
    if (tar.name == "b_rightArrow") {
      partnerIndex = partnerIndex == partnerList.Count - 1 ? 0 : partnerIndex + 1;
    } else {
      partnerIndex = partnerIndex == 0 ? partnerList.Count - 1 : partnerIndex - 1;
    }
    GlobalFunction.SendNotification(ENotificationIDs.role_partner_info, partnerList[partnerIndex].id);
    SetArrowVisable();
    RefreshEquipList();
    RefreshSuitList();
  }
  //左右箭头是否显示
  void SetArrowVisable() {
    List<PartnerInfo> partnerList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
    int partnerIndex = partnerList.FindIndex((PartnerInfo info)=>{return  info.id == parentPanel.m_cur_partner_id;});
  }
  /// <summary>
  /// Refreshes the worn slots, the attribute list and the suits for whatever partner parentPanel
  /// currently holds.
  /// </summary>
  public void ArrowLogic() {
    RefreshEquipList();
    RefreshSuitList();
  }
  //点击升级按钮
  void OnClickLevelUpBtn() {
    if (_curLvUpInfo.isTopLevel) {
      GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(136));
    }
    // Sends the piece id together with the selected material ids. With no material, only a message
    // is shown.
    var upIDList = selectedItemList;
    if (upIDList.Count > 0) {
      Proxy<BagProxy>.Instance.c2s_trump_up_lv(_curLvUpInfo.id, upIDList);
    } else {
      GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(137));
    }
  }
  //进阶回调
  void OnLevelUpBack(INotification notification) {
    b_levelUpRight.Find("panel/progressBar/b_blueBar").GetComponent<Image>().fillAmount = 0;
    // The body is cast to c2s_trump_up_lv and read for old_lv, new_lv and old_vice_attrs.
    // _curLvUpInfo is then reloaded from BagProxy to get the upgraded values.
    c2s_trump_up_lv data = notification.Body as c2s_trump_up_lv;
    _curLvUpInfo = Proxy<BagProxy>.Instance.GetItemInfo(_curLvUpInfo.id) as EquipmentInfo;
    TrumpSuit suitData = Singleton<EquipSuitConfig>.instance.Get(_curLvUpInfo.cfg.Suit_id);
    b_levelUpBg.Find("panel/b_suitIcon").GetComponent<RawImage>().ChangeRawImage(string.Format("item/{0}.png", suitData.Suit_icon));
    b_levelUpBg.Find("panel/b_levelTxt/b_curLvlTxt").GetComponent<TextMeshProUGUI>().text = data.old_lv.ToString();
    b_levelUpBg.Find("panel/b_levelTxt/b_newLv/b_newLvTxt").GetComponent<TextMeshProUGUI>().text = data.new_lv.ToString();
    int max_val = Singleton<EquipLvConfig>.instance.GetLevelMaxExp(_curLvUpInfo.cfg.Star, _curLvUpInfo.Level);
    // At GetTopLevel(1) the bar shows max_val/max_val; otherwise it shows the exp within the new
    // level.
    int curexp = data.new_lv == Singleton<EquipLvConfig>.instance.GetTopLevel(1) ? max_val : _curLvUpInfo.GetCurLevelExp();
    // The result bar starts from the preview's yellow fill and curAnimLv starts from the old
    // level, so the animation runs level by level from there.
    b_yellowBar.fillAmount = b_levelUpRight.Find("panel/progressBar/b_yellowBar").GetComponent<Image>().fillAmount;
    curAnimLv = data.old_lv;
    DOProgressBarAnimation((float)(curexp) / (float)(max_val), data.new_lv, curexp, _curLvUpInfo.cfg.Star);
    b_levelUpBg.Find("panel/progressBar/b_valueTxt").GetComponent<TextMeshProUGUI>().text = string.Format("{0}/{1}", curexp, max_val);
    attribTextLvUpPoolGroup.DespawnAll();
    Transform item; ui_attribTxt comp;
    Transform grid = b_levelUpBg.Find("panel/b_attribBg");
    // Main attributes come from the old level. Sub attributes get new_value set to their old
    // value, or 0 when the type was absent before. With isOld true, ui_attribTxt shows new_value
    // as the current column and attr_value as the new one when they differ.
    List<c_attr> attribList = _curLvUpInfo.GetMainc_attrList(data.old_lv);
    for (int i = 0;i < attribList.Count;i++) {
      item = attribTextLvUpPoolGroup.Spawn(b_t_attribTxt.transform, grid);
      comp = item.GetComponent<ui_attribTxt>();
      if (!comp) {
        comp = item.gameObject.AddComponent<ui_attribTxt>();
      }
      comp.Init(attribList[i], true);
    }
    attribList = _curLvUpInfo.GetSubc_attrList();
    c_attr info;
    for (int i = 0;i < attribList.Count;i++) {
      info = data.old_vice_attrs.Find((c_attr vicInfo)=>{return vicInfo.attr_type == attribList[i].attr_type;});
      attribList[i].new_value = (info == null) ? 0 : info.attr_value;
      item = attribTextLvUpPoolGroup.Spawn(b_t_attribTxt.transform, grid);
      comp = item.GetComponent<ui_attribTxt>();
      if (!comp) {
        comp = item.gameObject.AddComponent<ui_attribTxt>();
      }
      comp.Init(attribList[i], true);
    }
    b_levelUpBg.gameObject.SetActive(true);
  }
  int curAnimLv;
  Tween tweener;
  /// <summary>
  /// Fills the yellow bar once per gained level, then to the final ratio. Each level step tweens to
  /// 1 in 1.5 / (remaining levels + 1) seconds, resets to 0, increments curAnimLv and recurses from
  /// OnComplete. Example: old level 3 and new level 5 take 0.5 s, then 0.75 s, then a 1.5 s tween
  /// to floatValue. The blue bar is full during level steps and set to floatValue at the end.
  /// </summary>
  void DOProgressBarAnimation(float floatValue, int cur_use_lv, int curExp, int star) {
    if (curAnimLv < cur_use_lv) {
      b_blueBar.fillAmount = 1;
      tweener = DOTween.To(() => b_yellowBar.fillAmount, (float newValue) => {
        b_yellowBar.fillAmount = newValue;
      }, 1f, 1.5f / (cur_use_lv - curAnimLv + 1)).OnComplete(() => {
        b_yellowBar.fillAmount = 0;
        curAnimLv++;
        DOProgressBarAnimation(floatValue, cur_use_lv, curExp, star);
      });
    } else {
      var tempExp = curExp;
      b_blueBar.fillAmount = floatValue;
      tweener = DOTween.To(() => b_yellowBar.fillAmount, (float newValue) => {
        b_yellowBar.fillAmount = newValue;
      }, floatValue, 1.5f);
    }
    // The text uses the max exp of curAnimLv at the moment of the call, before that step's
    // OnComplete increments it.
    int maxexp = Singleton<EquipLvConfig>.instance.GetLevelMaxExp(star, curAnimLv);
    b_levelUpBg.Find("panel/progressBar/b_valueTxt").GetComponent<TextMeshProUGUI>().text = string.Format("{0}/{1}", curExp, maxexp);
  }
  /// <summary>
  /// Kill(false) stops the running tween without firing OnComplete, which ends the level-by-level
  /// recursion. The material list is then rebuilt with the selection cleared, the preview and worn
  /// slots are redrawn, and the popup closes.
  /// </summary>
  void OnClickConfirmBtn() {
    if (tweener != null) {
      tweener.Kill(false);
      tweener = null;
    }
    Image bar = b_levelUpRight.Find("panel/progressBar/b_blueBar").GetComponent<Image>();
    bar.fillAmount = 0;
    RefreshLvUpBagEquipList();
    RefreshLevelUpInfo();
    RefreshEquipList();
    b_levelUpBg.gameObject.SetActive(false);
  }
  /// <summary>
  /// With only srcEquip set, it toggles that piece: unequip if PartnerId &gt; 0, otherwise equip
  /// onto tipsInfo.partnerId. With desEquip set as well, it equips srcEquip onto the partner.
  /// </summary>
  void EquipItem(INotification notification) {
    ui_tips.EquipTipsInfo tipsInfo = notification.Body as ui_tips.EquipTipsInfo;
    if (tipsInfo.srcEquip != null && tipsInfo.desEquip == null) {
      if (tipsInfo.srcEquip.PartnerId > 0) {
        Proxy<BagProxy>.Instance.c2s_trump_unequip(tipsInfo.srcEquip.id);
      } else {
        Proxy<BagProxy>.Instance.c2s_trump_equip(tipsInfo.srcEquip.id, tipsInfo.partnerId);
      }
    } else {
      Proxy<BagProxy>.Instance.c2s_trump_equip(tipsInfo.srcEquip.id, tipsInfo.partnerId);
    }
  }
  /// <summary>
  /// After rebuilding the slots, flashes the slot whose Info id matches the equipped id; only the
  /// first match flashes.
  /// </summary>
  void OnEquipItemBack(INotification notification) {
    RefreshEquipList();
    c2s_trump_equip data = notification.Body as c2s_trump_equip;
    for (int i = 0;i < 6;i++) {
      ui_equipItem item = b_fabaoList.GetChild(i).GetComponent<ui_equipItem>();
      if (item.Info != null && item.Info.id == data.id) {
        item.FlashItem();
        return;
      }
    }
  }
  void OnUnEquipItemBack(INotification notification) {
    RefreshEquipList();
  }
  void OnUpdateItemList(INotification notification) {
    RefreshBagEquipList();
    RefreshSuitList();
  }
  /// <summary>
  /// Removes every observer registered by this object, destroys the four pool groups and kills the
  /// tween.
  /// </summary>
  public void OnDestroy() {
    Singleton<NotificationCenter>.instance.RemoveObserver(this);
    Proxy<BagProxy>.Instance.ClearEquipItemIsNewTip();
    equipSuitPoolGroup.Destroy();
    attribTextPoolGroup.Destroy();
    mainAttribTextPoolGroup.Destroy();
    attribTextLvUpPoolGroup.Destroy();
    if (tweener != null) {
      tweener.Kill(false);
    }
  }
  /// <summary>
  /// 红点刷新
  /// </summary>
  void SetRedPoint() {
    // b_red_point is looked up on first call. It is shown while RedPointProxy flags the equipment
    // red point at id 0.
    if (b_red_point == null) {
      b_red_point = transform.Find("right/b_red_point");
    }
    b_red_point.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_equip,0));
  }
  //单个装备
  class ui_equipItem : MonoBehaviour {
    EquipmentInfo _info;
    Transform b_level;
    Transform b_starGrid;
    Button b_hotArea;
    TextMeshProUGUI b_fabaoLvTxt;
    Image b_iconBg;
    YYRawImage b_icon;
    /// <summary>
    /// Assigning redraws the slot. Null shows the empty background and hides level, stars and icon.
    /// Otherwise the level text, icon, quality background and six stars are set. Example: Star 4
    /// leaves stars 0–3 normal and grays stars 4 and 5.
    /// </summary>
    public EquipmentInfo Info {
      get {return  _info;}
      set {
        _info = value;
        if (_info == null) {
          b_iconBg.ChangeSprite("ui_huoban_fabao_button_suipian01", null, false, false);
          b_level.gameObject.SetActive(false);
          b_starGrid.gameObject.SetActive(false);
          b_icon.gameObject.SetActive(false);
        } else {
          b_fabaoLvTxt.text = "+" + _info.Level;
          string icon = string.Format("item/{0}", _info.cfg.Icon);
          b_icon.ChangeRawImage(icon);
          // The quality value is appended after a 0 in the background sprite name.
          b_iconBg.ChangeSprite(string.Format("ui_huoban_fabao_button_suipian0{0}", _info.cfg.Quaily), null, false, false);
          Image star;
          for (int i = 0;i < 6;i++) {
            star = b_starGrid.GetChild(i).GetComponent<Image>();
            if ( i >= _info.cfg.Star) {
              star.SetImgToGray();
            } else {
              star.SetImgGrayToNormal();
            }
          }
          b_level.gameObject.SetActive(true);
          b_starGrid.gameObject.SetActive(true);
        }
      }
    }
    /// <summary>
    /// Caches child nodes by path and then applies info. Start calls it once per slot with null.
    /// </summary>
    public void Init(EquipmentInfo info) {
      b_level = transform.Find("level");
      b_starGrid = transform.Find("star");
      b_hotArea = transform.Find("hotArea").GetComponent<Button>();
      b_fabaoLvTxt = b_level.Find("b_fabaoLvTxt").GetComponent<TextMeshProUGUI>();
      b_iconBg = transform.Find("ui_iconBg").GetComponent<Image>();
      b_icon = transform.Find("mask/b_icon").GetComponent<YYRawImage>();
      Info = info;
    }
    int flashTimer;
    /// <summary>
    /// Shows the activation background for 0.5 s, then restores the quality background. A second
    /// call cancels the pending timer first, so only one restore runs.
    /// </summary>
    public void FlashItem() {
      b_iconBg.ChangeSprite("ui_huoban_fabao_jiemian_jihuo", null, false, false);
      if (flashTimer > 0) {
        Singleton<TimerManager>.instance.RemoveTimer(flashTimer);
      }
      flashTimer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (obj) => {
        b_iconBg.ChangeSprite(string.Format("ui_huoban_fabao_button_suipian0{0}", _info.cfg.Quaily), null, false, false);
      }, null);
    }
    void OnDestroy() {
      if (flashTimer > 0) {
        Singleton<TimerManager>.instance.RemoveTimer(flashTimer);
      }
    }
  }
  //单个套装
  class ui_equipSuitItem : MonoBehaviour {
    RawImage b_suitIcon;
    Image b_2set;
    Image b_4set;
    TextMeshProUGUI b_suitname;
    SuitInfo _suitInfo;
    /// <summary>
    /// Fills one suit row from EquipSuitConfig by info.id. The 4-piece marker shows when info.count
    /// is at least four.
    /// </summary>
    public void Init(SuitInfo info) {
      TrumpSuit cfg = Singleton<EquipSuitConfig>.instance.Get(info.id);
      int equipCount = info.count;
      _suitInfo = info;
      b_suitIcon = transform.Find("b_suitIcon").GetComponent<RawImage>();
      b_2set = transform.Find("b_2set").GetComponent<Image>();
      b_4set = transform.Find("b_4set").GetComponent<Image>();
      b_suitname = transform.Find("b_suitname").GetComponent<TextMeshProUGUI>();
      b_suitname.text = cfg.Suit_name;
      b_4set.gameObject.SetActive(equipCount >= 4);
      b_suitIcon.ChangeRawImage(string.Format("item/{0}.png", cfg.Suit_icon));
      GlobalFunction.AddLongPress(gameObject, OnPressSuitItem);
    }
    public SuitInfo suitInfo {
      get {return  _suitInfo;}
    }
    void OnClickSuitItem() {
      GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_tips_suit", true, null, _suitInfo));
    }
    float m_press_time;
    int m_press_timer;
    /// <summary>
    /// Press-and-hold opens the suit tips. Pressing records the time and starts a 0.5 s timer that
    /// opens ui_tips_suit. Releasing within 0.5 s cancels the timer, so nothing opens; releasing
    /// later closes the tips panel.
    /// </summary>
    void OnPressSuitItem(UnityEngine.GameObject obj, bool isDown) {
      if (isDown) {
        m_press_time = Time.fixedTime;
        m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (obj1) => {
          GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_tips_suit", true, null, _suitInfo));
        }, null);
      } else {
        if (Time.fixedTime - m_press_time < 0.5f) {
          if (m_press_timer > 0) {
            Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
          }
          m_press_timer = 0;
        }else {
          GlobalFunction.ClosePanel("ui_tips_suit");
        }
      }
    }
  }
  //属性
  class ui_attribTxt:MonoBehaviour {
    Text b_t_attribTxt;
    Text b_curValueTxt;
    Text b_newValueTxt;
    /// <summary>
    /// Two modes. By default, the current column shows attr_value and the new column shows
    /// new_value unless it is negative or equal. With isOld, the current column shows new_value
    /// (holding the old value) and the new column shows attr_value when they differ. Example: old
    /// 20 and now 35 display 20, then 35.
    /// </summary>
    public void Init(c_attr attribInfo, bool isOld = false) {
      GetComponent<Text>().text = BaseAttribInfo.typeNameDic[attribInfo.attr_type];
      b_curValueTxt = transform.Find("b_curValueTxt").GetComponent<Text>();
      b_newValueTxt = transform.Find("newVaule/b_newValueTxt").GetComponent<Text>();
      if (isOld) {
        b_curValueTxt.text = ui_role.GetAttrPercentage(attribInfo.attr_type, attribInfo.new_value);
        if (attribInfo.new_value != attribInfo.attr_value) {
          b_newValueTxt.text = ui_role.GetAttrPercentage(attribInfo.attr_type, attribInfo.attr_value);
          transform.Find("newVaule").gameObject.SetActive(true);
        } else {
          transform.Find("newVaule").gameObject.SetActive(false);
        }
      } else {
        b_curValueTxt.text = ui_role.GetAttrPercentage(attribInfo.attr_type, attribInfo.attr_value);
        //随机副属性
        if (attribInfo.new_value < 0 || attribInfo.new_value == attribInfo.attr_value) {
          transform.Find("newVaule").gameObject.SetActive(false);
        } else {
          b_newValueTxt.text = ui_role.GetAttrPercentage(attribInfo.attr_type, attribInfo.new_value);
          transform.Find("newVaule").gameObject.SetActive(true);
        }
      }
    }
  }
  //主属性
  class ui_mainAttribTxt:MonoBehaviour {
    /// <summary>
    /// Writes the attribute's type name and its value as formatted by ui_role.GetAttrPercentage.
    /// </summary>
    public void Init(c_attr mainAttrib) {
      transform.Find("b_typeTxt").GetComponent<TextMeshProUGUI>().text = BaseAttribInfo.typeNameDic[mainAttrib.attr_type];
      transform.Find("b_attrib_txt").GetComponent<TextMeshProUGUI>().text = ui_role.GetAttrPercentage(mainAttrib.attr_type, mainAttrib.attr_value);
    }
  }
}
