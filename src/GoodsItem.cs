/// <summary>
/// Constants of the goods slots.
/// </summary>
public static class GoodsItem
{
    /// <summary>
    /// Button counts of the purchase boxes, passed to GlobalFunction.ShowBox1.
    /// </summary>
    public static class Space
    {
        /// <summary>
        /// The arena shop box has a confirm and a cancel button.
        /// </summary>
        public const int Arena = 2;
    }
}
