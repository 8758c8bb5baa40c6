namespace GalviTor.TemplateConverter
{
    /// <summary>
    /// 统计方式
    /// </summary>
    enum HistType
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member renumbers later ones.
        /// </summary>
        RBCHist,//0:红细胞孔径
        PLTHist//1 MPV
    }
}
