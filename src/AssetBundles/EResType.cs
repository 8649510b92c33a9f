/// <summary>
/// A.在assetbundle标记时，压缩资源(固定id，路径，依赖bundle)
/// B.在加载中读取此配置，找到资源路径
/// </summary>
namespace AssetBundles
{
    /// <summary>
    /// 资源类型
    /// 【资源的类型】
    /// 【type.resType = (uint)EResType.E_AssetBundle;】
    /// 【资源的类型名称】
    /// 【type.resTypeName = "assetbundle";】
    /// </summary>
    public enum EResType
    {
        /// <summary>
        /// E_AssetBundle is zero, so an unset resource type reads as an asset bundle.
        /// </summary>
        E_AssetBundle = 0,
        E_TEXTURE = 1,
        E_TEXT = 2,
        E_BYTES = 3,
        E_LUA = 4,
    }
}
