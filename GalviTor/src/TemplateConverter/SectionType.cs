namespace GalviTor.TemplateConverter
{
    /// <summary>
    /// 打印的区域
    /// </summary>
    enum SectionType
    {
        /// <summary>
        /// HeadSection is 0, so an unset SectionType means HeadSection.
        /// </summary>
        HeadSection,
        ConstSection,	//常量区
        ValuesSection	//变量区
    }
}
