/*
 * Asset categories to load valued 0 to 3, with NotDefined at 4.
 */
namespace Game.Loading
{
	public enum LoadingAssetType : int
	{
		UI_Prefab = 0,
		Model_Prefab = 1,
		Fx_Prefab = 2,
		Scene_Prefab = 3,
		NotDefined = 4
	}
}
