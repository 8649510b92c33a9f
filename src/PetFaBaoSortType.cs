/// <summary>
/// 排序类型
/// </summary>
public enum PetFaBaoSortType
{
    //星级升序
    E_Star_Up = 1,
    //星级逆序
    E_Star_Down = 2,
    //等级升序
    E_Lv_Up = 3,
    //等级逆序
    E_LvDown = 4,
}
