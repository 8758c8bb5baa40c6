namespace GalviTor.TemplateManager
{
	/// <summary>
	/// 数据处理方式
	/// </summary>
	public enum PrintType
	{
		/// <summary>
		/// 连续
		/// </summary>
		Serial,
		/// <summary>
		/// 分页
		/// </summary>
		Paginal,
	}

    /// <summary>
    /// Layout direction read by StringToDirection, which falls back to Horizontal.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// 横向
        /// </summary>
        Horizontal,
        /// <summary>
        /// 纵向
        /// </summary>
        Vertical
    }
}
