/*
 * Builds the list of property-grid entries shown for a selected template object. The constructor
 * creates a PropertyNameParse for the given document name, which maps each English property name
 * to a localized display name and comment, and fixes the two category labels.
 * GetObjectPropertyCollection(object) picks a private overload by runtime type: strip, picture,
 * text box, line or template header. Each overload adds CustomProperty entries in a fixed order,
 * some with a converter or editor type. Several entries depend on the static MainForm.ConfigType,
 * so the same object shows different entries under Tpl8300, Tpl5500 and other configurations.
 */
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace CustomPrintTemplate
{
    public class CustomPropertyManger
    {
        /// <summary>
        /// Source of every display name and comment. IdvmName is the only name whose lookup result
        /// is checked for null; every other name used here must be present, or the following
        /// .LanName access throws NullReferenceException.
        /// </summary>
        private PropertyNameParse pnp;
        /// <summary>
        /// Instance copies of the category labels, taken at construction; changing the static
        /// Common or Advance later does not affect an existing instance.
        /// </summary>
        private string common;
        private string advance;
        // 常规
        public static string Common;
        // 高级
        public static string Advance;

        /// <summary>
        /// docName is passed straight to PropertyNameParse; nothing else here uses it.
        /// </summary>
        public CustomPropertyManger(string docName)
        {
            pnp = new PropertyNameParse(docName);
            common = "常规";
            advance = "高级";

            // A null or empty static value keeps the built-in default label, so a caller can
            // override one category and leave the other.
            if (!string.IsNullOrEmpty(Common))
            {
                common = Common;
            }
            if (!string.IsNullOrEmpty(Advance))
            {
                advance = Advance;
            }
        }

        /// <summary>
        /// 返回需要添加的自定义属性
        /// </summary>
        /// <param name="o">被装人属性框的对象</param>
        /// <returns>自定义属性</returns>
        public CustomPropertyCollection GetObjectPropertyCollection(object o)
        {
            // Starts empty, so an object of any other type yields an empty collection rather than
            // null.
            CustomPropertyCollection ccTplTypes = new CustomPropertyCollection();
            // These are separate if statements rather than else-if, so if an object passed more
            // than one test, the later overload's result would replace the earlier one.
            if (o is DrawStrip)
            {
                ccTplTypes = GetObjectPropertyCollection((DrawStrip)o);
            }
            if (o is DrawPicRect)
            {
                ccTplTypes = GetObjectPropertyCollection((DrawPicRect)o);
            }
            if (o is DrawTextRect)
            {
                ccTplTypes = GetObjectPropertyCollection((DrawTextRect)o);
            }
            if (o is DrawLine)
            {
                ccTplTypes = GetObjectPropertyCollection((DrawLine)o);
            }
            if (o is TplHeadInfo)
            {
                ccTplTypes = GetObjectPropertyCollection((TplHeadInfo)o);
            }
            return ccTplTypes;
        }

        // 打印模板信息
        private CustomPropertyCollection GetObjectPropertyCollection(TplHeadInfo tplInfo)
        {
            // Entries are added in display order: template name, paper type and paper size in the
            // common category, then the remaining entries in the advanced category.
            CustomPropertyCollection collection = new CustomPropertyCollection();
            // This initial instance is replaced by the first lookup before it is read; the same
            // pattern repeats in each overload.
            PropertyElement pElement = new PropertyElement();

            // 模板名称
            pElement = pnp.GetPropertyElementByEnName("TemplateName");
            // Each entry takes the localized name and comment from the lookup, the English name as
            // the property name string, a category label and the object whose property is shown;
            // the same English string serves as both lookup key and property name.
            collection.Add(new CustomProperty(pElement.LanName, "TemplateName", common, pElement.Comment, tplInfo));

            // 打印纸张类型
            pElement = pnp.GetPropertyElementByEnName("PaperType");
            collection.Add(new CustomProperty(pElement.LanName, "PaperType", common, pElement.Comment, tplInfo));

            // 纸张大小
            pElement = pnp.GetPropertyElementByEnName("PaperSize");
            collection.Add(new CustomProperty(pElement.LanName, "PaperSize", common, pElement.Comment, tplInfo));

            // 单双面打印
            pElement = pnp.GetPropertyElementByEnName("IsOnePageTwoReport");
            // The trailing type argument attaches a converter (or, elsewhere, an editor) to the
            // entry; entries without it pass no such type.
            collection.Add(new CustomProperty(pElement.LanName, "IsOnePageTwoReport", advance, pElement.Comment, tplInfo, typeof(BoolValueConverter)));

            // 打印方向
            if (ConfigType.Tpl5500 != MainForm.ConfigType)
            {
                pElement = pnp.GetPropertyElementByEnName("Direction");
                collection.Add(new CustomProperty(pElement.LanName, "Direction", advance, pElement.Comment, tplInfo, typeof(DirectionConverter)));
            }

            // 打印类型
            pElement = pnp.GetPropertyElementByEnName("PrintType");
            collection.Add(new CustomProperty(pElement.LanName, "PrintType", advance, pElement.Comment, tplInfo, typeof(PrintTypeConverter)));

            // 启用分页打印
            pElement = pnp.GetPropertyElementByEnName("EnableGroupIndex");
            collection.Add(new CustomProperty(pElement.LanName, "EnableGroupIndex", advance, pElement.Comment, tplInfo, typeof(BoolValueConverter)));

            return collection;
        }

        // 线条
        private CustomPropertyCollection GetObjectPropertyCollection(DrawLine line)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pElement = new PropertyElement();

            // 名称
            pElement = pnp.GetPropertyElementByEnName("Name");
            // The longer constructor gives the property name inside an array, typeof(string), two
            // empty strings and two true flags, with no editor type. The same form is used for
            // title Name and PrintID and for picture size under Tpl5500.
            collection.Add(new CustomProperty(
                pElement.LanName, new string[] { "Name" },
                typeof(string), "", "", true, true,
                common, pElement.Comment, line));

            // ID
            pElement = pnp.GetPropertyElementByEnName("PrintID");
            collection.Add(new CustomProperty(
                pElement.LanName, new string[] { "PrintID" },
                typeof(string), "", "", true, true,
                common, pElement.Comment, line));

            // 是否打印属性
            pElement = pnp.GetPropertyElementByEnName("IsPrint");
            // Line entries after Name and PrintID: IsPrint, IsSelected, StartPoint, EndPoint and
            // GroupIndex, all common.
            collection.Add(new CustomProperty(pElement.LanName, "IsPrint", common, pElement.Comment, line, typeof(BoolValueConverter)));

            // 是否被选中状态
            pElement = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pElement.LanName, "IsSelected", common, pElement.Comment, line, typeof(BoolValueConverter)));

            // 开始点
            pElement = pnp.GetPropertyElementByEnName("StartPoint");
            collection.Add(new CustomProperty(pElement.LanName, "StartPoint", common, pElement.Comment, line));

            // 终止点
            pElement = pnp.GetPropertyElementByEnName("EndPoint");
            collection.Add(new CustomProperty(pElement.LanName, "EndPoint", common, pElement.Comment, line));

            // 分组索引属性
            pElement = pnp.GetPropertyElementByEnName("GroupIndex");
            collection.Add(new CustomProperty(pElement.LanName, "GroupIndex", common, pElement.Comment, line));

            // 8300平台
            if (ConfigType.Tpl8300 == MainForm.ConfigType)
            {
                // 边框线颜色
                pElement = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineColor", advance, pElement.Comment, line));

                // 边框线样式
                pElement = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineStyle", advance, pElement.Comment, line, typeof(DashStyleConverter)));
            }

            // 每一页都打印
            pElement = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pElement.LanName, "EveryPagePrint", advance, pElement.Comment, line, typeof(BoolValueConverter)));

            // 分页重新打印
            pElement = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pElement.LanName, "PageRepeatPrint", advance, pElement.Comment, line, typeof(BoolValueConverter)));

            // 打印序号管理器
            pElement = pnp.GetPropertyElementByEnName("IdvmName");
            // The sequence-manager entry is optional: if the name file has no IdvmName element the
            // entry is skipped instead of failing.
            if (pElement != null)
            {
                collection.Add(new CustomProperty(pElement.LanName, "IdvmName", advance, pElement.Comment, line, typeof(IDVMConverter)));
            }

            // 边框线的宽度（通用属性）
            pElement = pnp.GetPropertyElementByEnName("BorderLineWidth");
            // For lines this entry comes last, after IdvmName; the other object kinds add
            // BorderLineWidth before EveryPagePrint.
            collection.Add(new CustomProperty(pElement.LanName, "BorderLineWidth", advance, pElement.Comment, line));

            return collection;
        }

        // 文本框
        private CustomPropertyCollection GetObjectPropertyCollection(DrawTextRect text)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pElement = new PropertyElement();
            // Name and PrintID are added first and vary with the text type. The returned element
            // is overwritten by the next lookup, so the return value only carries the last lookup
            // forward.
            pElement = AddIDAndNameByType(text, collection, pElement);

            // 是否打印属性
            pElement = pnp.GetPropertyElementByEnName("IsPrint");
            // Example, an Edit text under Tpl8300 with IdvmName present: 2 name/ID entries plus 9
            // common entries (IsPrint through GroupIndex) make 11 common; TextColor, LineAlign,
            // IsPrintBorderLine, the 3 colour/style entries, BorderLineWidth, EveryPagePrint,
            // PageRepeatPrint and IdvmName make 10 advanced, 21 in all.
            collection.Add(new CustomProperty(pElement.LanName, "IsPrint", common, pElement.Comment, text, typeof(BoolValueConverter)));

            // 是否被选中状态
            pElement = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pElement.LanName, "IsSelected", common, pElement.Comment, text, typeof(BoolValueConverter)));

            // 对齐方式
            pElement = pnp.GetPropertyElementByEnName("Align");
            // Align uses AlignmentConverter here, while LineAlign below uses
            // LineAlignmentConverter.
            collection.Add(new CustomProperty(pElement.LanName, "Align", common, pElement.Comment, text, typeof(AlignmentConverter)));

            // 左上点坐标
            pElement = pnp.GetPropertyElementByEnName("ScrPoint");
            collection.Add(new CustomProperty(pElement.LanName, "ScrPoint", common, pElement.Comment, text));

            // 文本
            pElement = pnp.GetPropertyElementByEnName("Text");
            collection.Add(new CustomProperty(pElement.LanName, "Text", common, pElement.Comment, text));

            // 文本大小
            pElement = pnp.GetPropertyElementByEnName("TextFont");
            collection.Add(new CustomProperty(pElement.LanName, "TextFont", common, pElement.Comment, text));

            // 文本宽度
            pElement = pnp.GetPropertyElementByEnName("RectWidth");
            collection.Add(new CustomProperty(pElement.LanName, "RectWidth", common, pElement.Comment, text));

            // 文本高度
            pElement = pnp.GetPropertyElementByEnName("RectHeight");
            collection.Add(new CustomProperty(pElement.LanName, "RectHeight", common, pElement.Comment, text));

            // 分组索引属性
            pElement = pnp.GetPropertyElementByEnName("GroupIndex");
            collection.Add(new CustomProperty(pElement.LanName, "GroupIndex", common, pElement.Comment, text));

            // 文本颜色
            pElement = pnp.GetPropertyElementByEnName("TextColor");
            collection.Add(new CustomProperty(pElement.LanName, "TextColor", advance, pElement.Comment, text));

            // 文本行间距属性
            pElement = pnp.GetPropertyElementByEnName("LineAlign");
            collection.Add(new CustomProperty(pElement.LanName, "LineAlign", advance, pElement.Comment, text, typeof(LineAlignmentConverter)));

            // 是否打印边框线
            pElement = pnp.GetPropertyElementByEnName("IsPrintBorderLine");
            collection.Add(new CustomProperty(pElement.LanName, "IsPrintBorderLine", advance, pElement.Comment, text, typeof(BoolValueConverter)));

            // 8300平台
            if (ConfigType.Tpl8300 == MainForm.ConfigType)
            {
                // 背景色
                pElement = pnp.GetPropertyElementByEnName("BackColor");
                collection.Add(new CustomProperty(pElement.LanName, "BackColor", advance, pElement.Comment, text));

                // 边框线颜色
                pElement = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineColor", advance, pElement.Comment, text));

                // 边框线样式
                pElement = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineStyle", advance, pElement.Comment, text, typeof(DashStyleConverter)));
            }

            // 边框线的宽度（通用属性）
            pElement = pnp.GetPropertyElementByEnName("BorderLineWidth");
            collection.Add(new CustomProperty(pElement.LanName, "BorderLineWidth", advance, pElement.Comment, text));

            // 每一页都打印
            pElement = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pElement.LanName, "EveryPagePrint", advance, pElement.Comment, text, typeof(BoolValueConverter)));

            // 分页重新打印
            pElement = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pElement.LanName, "PageRepeatPrint", advance, pElement.Comment, text, typeof(BoolValueConverter)));

            // 打印序号管理器
            if (text.Type == TextType.Edit)
            {
                pElement = pnp.GetPropertyElementByEnName("IdvmName");
                if (pElement != null)
                {
                    collection.Add(new CustomProperty(pElement.LanName, "IdvmName", advance, pElement.Comment, text, typeof(IDVMConverter)));
                }
            }

            return collection;
        }

        // 按文本框的类型添加ID和Name属性
        private PropertyElement AddIDAndNameByType(DrawTextRect text, CustomPropertyCollection collection, PropertyElement pElement)
        {
            // Only Edit, Lable and Title add entries; any other TextType value adds neither Name
            // nor PrintID and returns the pElement argument unchanged.
            switch (text.Type)
            {
                // Edit and Lable both attach PrintIDConverter to PrintID; they can differ only in
                // the editor used for Name.
                case TextType.Edit:
                    // 文本名称
                    pElement = pnp.GetPropertyElementByEnName("Name");
                    collection.Add(new CustomProperty(pElement.LanName, "Name", common, pElement.Comment, text, typeof(NameEditor)));

                    // ID
                    pElement = pnp.GetPropertyElementByEnName("PrintID");
                    collection.Add(new CustomProperty(pElement.LanName, "PrintID", common, pElement.Comment, text, typeof(PrintIDConverter)));
                    break;
                case TextType.Lable:
                    // 文本名称
                    pElement = pnp.GetPropertyElementByEnName("Name");
                    // Under Tpl8300 a label's name uses LabelNameEditor; under every other
                    // configuration it uses NameEditor, the same as an Edit text.
                    if (ConfigType.Tpl8300 == MainForm.ConfigType)
                    {
                        collection.Add(new CustomProperty(pElement.LanName, "Name", common, pElement.Comment, text, typeof(LabelNameEditor)));
                    }
                    else
                    {
                        collection.Add(new CustomProperty(pElement.LanName, "Name", common, pElement.Comment, text, typeof(NameEditor)));
                    }
                    // ID
                    pElement = pnp.GetPropertyElementByEnName("PrintID");
                    collection.Add(new CustomProperty(pElement.LanName, "PrintID", common, pElement.Comment, text, typeof(PrintIDConverter)));
                    break;
                case TextType.Title:
                    // 文本名称
                    pElement = pnp.GetPropertyElementByEnName("Name");
                    // Title texts use the longer constructor form for both Name and PrintID, with
                    // no editor or converter type.
                    collection.Add(new CustomProperty(
                        pElement.LanName, new string[] { "Name" },
                        typeof(string), "", "", true, true,
                        common, pElement.Comment, text));

                    // ID
                    pElement = pnp.GetPropertyElementByEnName("PrintID");
                    collection.Add(new CustomProperty(
                        pElement.LanName, new string[] { "PrintID" },
                        typeof(string), "", "", true, true,
                        common, pElement.Comment, text));
                    break;
            }
            return pElement;
        }

        // 图片
        private CustomPropertyCollection GetObjectPropertyCollection(DrawPicRect pic)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pElement = new PropertyElement();

            // 图片名称
            pElement = pnp.GetPropertyElementByEnName("Name");
            // Pictures always start with Name (NameEditor) and PrintID (PrintIDConverter),
            // whatever the configuration.
            collection.Add(new CustomProperty(pElement.LanName, "Name", common, pElement.Comment, pic, typeof(NameEditor)));

            // 图片ID
            pElement = pnp.GetPropertyElementByEnName("PrintID");
            collection.Add(new CustomProperty(pElement.LanName, "PrintID", common, pElement.Comment, pic, typeof(PrintIDConverter)));

            // 8300平台
            if (ConfigType.Tpl8300 == MainForm.ConfigType)
            {
                // 图片文件路径
                pElement = pnp.GetPropertyElementByEnName("PicFileName");
                collection.Add(new CustomProperty(pElement.LanName, "PicFileName", common, pElement.Comment, pic, typeof(PicFileEditor)));
            }

            // 是否打印属性
            pElement = pnp.GetPropertyElementByEnName("IsPrint");
            collection.Add(new CustomProperty(pElement.LanName, "IsPrint", common, pElement.Comment, pic, typeof(BoolValueConverter)));

            // 是否被选中状态
            pElement = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pElement.LanName, "IsSelected", common, pElement.Comment, pic, typeof(BoolValueConverter)));

            // 左上点坐标
            pElement = pnp.GetPropertyElementByEnName("ScrPoint");
            collection.Add(new CustomProperty(pElement.LanName, "ScrPoint", common, pElement.Comment, pic));

            // 图片宽度
            if (ConfigType.Tpl5500 == MainForm.ConfigType)
            {
                pElement = pnp.GetPropertyElementByEnName("RectWidth");
                collection.Add(new CustomProperty(
                    pElement.LanName, new string[] { "RectWidth" },
                    typeof(string), "", "", true, true,
                    common, pElement.Comment, pic));

                // 图片高度
                pElement = pnp.GetPropertyElementByEnName("RectHeight");
                collection.Add(new CustomProperty(
                    pElement.LanName, new string[] { "RectHeight" },
                    typeof(string), "", "", true, true,
                    common, pElement.Comment, pic));
            }
            else
            {
                pElement = pnp.GetPropertyElementByEnName("RectWidth");
                collection.Add(new CustomProperty(pElement.LanName, "RectWidth", common, pElement.Comment, pic));

                // 图片高度
                pElement = pnp.GetPropertyElementByEnName("RectHeight");
                collection.Add(new CustomProperty(pElement.LanName, "RectHeight", common, pElement.Comment, pic));
            }

            // 分组索引属性
            pElement = pnp.GetPropertyElementByEnName("GroupIndex");
            // After GroupIndex, every picture entry goes in the advanced category.
            collection.Add(new CustomProperty(pElement.LanName, "GroupIndex", common, pElement.Comment, pic));

            // 是否打印边框线
            pElement = pnp.GetPropertyElementByEnName("IsPrintBorderLine");
            collection.Add(new CustomProperty(pElement.LanName, "IsPrintBorderLine", advance, pElement.Comment, pic, typeof(BoolValueConverter)));

            // 8300平台
            if (ConfigType.Tpl8300 == MainForm.ConfigType)
            {
                // 背景色
                pElement = pnp.GetPropertyElementByEnName("BackColor");
                collection.Add(new CustomProperty(pElement.LanName, "BackColor", advance, pElement.Comment, pic));

                // 边框线颜色
                pElement = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineColor", advance, pElement.Comment, pic));

                // 边框线样式
                pElement = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineStyle", advance, pElement.Comment, pic, typeof(DashStyleConverter)));
            }

            // 边框线的宽度（通用属性）
            pElement = pnp.GetPropertyElementByEnName("BorderLineWidth");
            collection.Add(new CustomProperty(pElement.LanName, "BorderLineWidth", advance, pElement.Comment, pic));

            // 每一页都打印
            pElement = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pElement.LanName, "EveryPagePrint", advance, pElement.Comment, pic, typeof(BoolValueConverter)));

            // 分页重新打印
            pElement = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pElement.LanName, "PageRepeatPrint", advance, pElement.Comment, pic, typeof(BoolValueConverter)));

            // 打印序号管理器
            pElement = pnp.GetPropertyElementByEnName("IdvmName");
            // As with lines and strips, the picture's sequence-manager entry depends only on the
            // lookup, with no type condition.
            if (pElement != null)
            {
                collection.Add(new CustomProperty(pElement.LanName, "IdvmName", advance, pElement.Comment, pic, typeof(IDVMConverter)));
            }

            return collection;
        }

        // 条文
        private CustomPropertyCollection GetObjectPropertyCollection(DrawStrip strip)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pElement = new PropertyElement();

            // 条文名称
            pElement = pnp.GetPropertyElementByEnName("Name");
            // Strip entries follow the picture pattern, plus ParamValue and three colour entries
            // in the common category.
            collection.Add(new CustomProperty(pElement.LanName, "Name", common, pElement.Comment, strip, typeof(NameEditor)));

            // 条文ID
            pElement = pnp.GetPropertyElementByEnName("PrintID");
            collection.Add(new CustomProperty(pElement.LanName, "PrintID", common, pElement.Comment, strip, typeof(PrintIDConverter)));

            // 条文参数信息
            pElement = pnp.GetPropertyElementByEnName("ParamValue");
            collection.Add(new CustomProperty(pElement.LanName, "ParamValue", common, pElement.Comment, strip));

            // 是否打印属性
            pElement = pnp.GetPropertyElementByEnName("IsPrint");
            collection.Add(new CustomProperty(pElement.LanName, "IsPrint", common, pElement.Comment, strip, typeof(BoolValueConverter)));

            // 是否被选中状态
            pElement = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pElement.LanName, "IsSelected", common, pElement.Comment, strip, typeof(BoolValueConverter)));

            // 左上点坐标
            pElement = pnp.GetPropertyElementByEnName("ScrPoint");
            collection.Add(new CustomProperty(pElement.LanName, "ScrPoint", common, pElement.Comment, strip));

            // 条文宽度
            pElement = pnp.GetPropertyElementByEnName("RectWidth");
            collection.Add(new CustomProperty(pElement.LanName, "RectWidth", common, pElement.Comment, strip));

            // 条文高度
            pElement = pnp.GetPropertyElementByEnName("RectHeight");
            collection.Add(new CustomProperty(pElement.LanName, "RectHeight", common, pElement.Comment, strip));

            // 正常区域颜色
            pElement = pnp.GetPropertyElementByEnName("NormalColor");
            // The normal, low and high colours are common entries for every configuration, unlike
            // BackColor, which appears only under Tpl8300.
            collection.Add(new CustomProperty(pElement.LanName, "NormalColor", common, pElement.Comment, strip));

            // 低区域颜色
            pElement = pnp.GetPropertyElementByEnName("LowValueColor");
            collection.Add(new CustomProperty(pElement.LanName, "LowValueColor", common, pElement.Comment, strip));

            // 高区域颜色
            pElement = pnp.GetPropertyElementByEnName("HighValueColor");
            collection.Add(new CustomProperty(pElement.LanName, "HighValueColor", common, pElement.Comment, strip));

            // 分组索引属性
            pElement = pnp.GetPropertyElementByEnName("GroupIndex");
            collection.Add(new CustomProperty(pElement.LanName, "GroupIndex", common, pElement.Comment, strip));

            // 是否打印边框线
            pElement = pnp.GetPropertyElementByEnName("IsPrintBorderLine");
            collection.Add(new CustomProperty(pElement.LanName, "IsPrintBorderLine", advance, pElement.Comment, strip, typeof(BoolValueConverter)));

            // 8300平台
            if (ConfigType.Tpl8300 == MainForm.ConfigType)
            {
                // 背景色
                pElement = pnp.GetPropertyElementByEnName("BackColor");
                collection.Add(new CustomProperty(pElement.LanName, "BackColor", advance, pElement.Comment, strip));

                // 边框线颜色
                pElement = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineColor", advance, pElement.Comment, strip));

                // 边框线样式
                pElement = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pElement.LanName, "BorderLineStyle", advance, pElement.Comment, strip, typeof(DashStyleConverter)));
            }

            // 边框线的宽度（通用属性）
            pElement = pnp.GetPropertyElementByEnName("BorderLineWidth");
            // After BorderLineWidth come the two strip layout entries, RectDis and ParaRectWidth,
            // both in the advanced category.
            collection.Add(new CustomProperty(pElement.LanName, "BorderLineWidth", advance, pElement.Comment, strip));

            // 区域之间的间隔
            pElement = pnp.GetPropertyElementByEnName("RectDis");
            collection.Add(new CustomProperty(pElement.LanName, "RectDis", advance, pElement.Comment, strip));

            // 参数区域宽度
            pElement = pnp.GetPropertyElementByEnName("ParaRectWidth");
            collection.Add(new CustomProperty(pElement.LanName, "ParaRectWidth", advance, pElement.Comment, strip));

            // 每一页都打印
            pElement = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pElement.LanName, "EveryPagePrint", advance, pElement.Comment, strip, typeof(BoolValueConverter)));

            // 分页重新打印
            pElement = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pElement.LanName, "PageRepeatPrint", advance, pElement.Comment, strip, typeof(BoolValueConverter)));

            // 打印序号管理器
            pElement = pnp.GetPropertyElementByEnName("IdvmName");
            // With IdvmName present, a strip shows 13 common entries, and 9 advanced entries under
            // Tpl8300 (6 under other configurations).
            if (pElement != null)
            {
                collection.Add(new CustomProperty(pElement.LanName, "IdvmName", advance, pElement.Comment, strip, typeof(IDVMConverter)));
            }

            return collection;
        }
    }
}
