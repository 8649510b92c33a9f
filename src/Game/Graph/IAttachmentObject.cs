using TDStruct;

namespace Game.Graph
{
	/// <summary>
	/// A carried object: instance id plus its config row.
	/// </summary>
	public interface IAttachmentObject
	{
		int InstanceId { get; }

		WonderlandInstanceCfg ExcelConfig { get; }
	}
}
