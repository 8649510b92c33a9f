/*
 * One load item: ABName, asset name and type, an additive flag, and unload.
 */
namespace Game.Loading
{
	public interface ILoadingItemInfo
	{
		string ABName { get; }

		string AssetName { get; }

		LoadingAssetType AssetType { get; }

		bool IsAdditive { get; set; }

		void Unload();

		string GetDescription();
	}
}
