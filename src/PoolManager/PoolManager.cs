namespace PoolManager
{
    /// <summary>
    /// Entry point of the pools: every PoolGroup is made through groups.Create.
    /// </summary>
    public static class PoolManager
    {
        public static readonly PoolGroupDict groups = new PoolGroupDict();
    }
}
