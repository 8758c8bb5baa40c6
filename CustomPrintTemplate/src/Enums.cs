/*
 * Declares shared enumerations for the designer: business-object sections, design mode, drawing
 * tools, alignment and equal-spacing choices, wizard choice, language and configuration. It also
 * declares three delegate types for refresh callbacks.
 */
namespace CustomPrintTemplate
{
    /// <summary>
    /// 业务对象类型：首部、体部、尾部
    /// </summary>
    public enum BsObjType
    {
        Head,
        Body,
        Tail
    }

    /// <summary>
    /// 制作窗体是制作模版还是业务对象
    /// </summary>
    public enum MakeFormType
    {
        Template,
        BusinessObj
    }

    /// <summary>
    /// 绘图工具
    /// </summary>
    public enum DrawToolType
    {
        Pointer,
        EditRect,
        LableRect,
        Line,
        PicRect,
        Strip,
        TitleRect
    }

    /// <summary>
    /// 对齐和统一大小
    /// </summary>
    public enum DrawObjFormat
    {
        LeftAlign,
        RightAlign,
        TopAlign,
        BottomAlign,
        SameWidth,
        SameHeight,
        SameSize
    }

    /// <summary>
    /// 等间距分布的方向
    /// </summary>
    public enum SameDistance
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// 欢迎窗口的选择；None为没有选择
    /// </summary>
    public enum WizardType
    {
        /// <summary>
        /// None is the first member and so has the value 0, which means an unassigned WizardType
        /// field reads as no selection.
        /// </summary>
        None,
        Blank,
        Wizard,
        FromTpl
    }

    public enum LanguageType
    {
        Chinese,
        English
    }

    /// <summary>
    /// 配置类型：决定使用的ID文件
    /// </summary>
    public enum ConfigType
    {
        GalviTor,
        Tpl3900,
        Tpl5500,
        Tpl8300
    }

    /// <summary>
    /// Passes the object whose properties should be refreshed. The other two delegates take no
    /// arguments.
    /// </summary>
    public delegate void DelegateEventRefreshProperty(object o);

    public delegate void DelegateEventRefreshDrawArea();

    public delegate void DelegateEventRefreshDefault();
}
