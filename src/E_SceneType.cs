/// <summary>
/// 场景类型
/// </summary>
public enum E_SceneType
{
    E_NONE = 0,
    E_LOADING = 1,
    E_LOGINCG = 2,
    E_LOGIN = 3,
    E_MAINCITY = 4,
    E_BATTLE = 5,
    E_PVE = 6,
    E_PVP = 7,
    E_FAKE_PVP = 8,
    E_TEST_LOADING_PVE = 9,
    /// <summary>
    /// E_ALL (10) and E_END (11) come after every concrete scene value.
    /// </summary>
    E_ALL = 10,
    E_END = 11,
}
