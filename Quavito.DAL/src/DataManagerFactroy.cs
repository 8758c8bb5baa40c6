/*
 * Maps each ComplexDataEnum value to a new instance of the data manager class that serves it,
 * returned as IDataManager. Each call builds a fresh object, so callers never share an instance
 * through this factory. Several values have a case that only breaks; for those the method returns
 * null, and callers must check the result before use. A value that matches no case, such as an
 * integer cast to the enum outside its members, throws a plain Exception.
 */
using System;

namespace Quavito.DAL
{
    public class DataManagerFactroy
    {
        static public IDataManager CreateDataManager( ComplexDataEnum dataName)
        {
            // Stays null for the ten cases below that only break: UserVeryfy, AdvancedReportQurey,
            // PositiveReport, ItemValueDistribution, QcParam, QcInput, QcGraph, ReagentAdmin,
            // SysLog and ModifyRecord.
            IDataManager dataManager = null;
            switch (dataName)
            {
                case ComplexDataEnum.UserVeryfy:
                    break;
                // Manager classes such as TemplateItems, InspectItems and ItemReference are
                // declared without an access modifier and are therefore internal, so code outside
                // the assembly cannot construct them and gets them as IDataManager from here.
                case ComplexDataEnum.TemplateItems:
                    dataManager = new TemplateItems();
                    break;
                case ComplexDataEnum.ItemReference:
                    dataManager = new ItemReference();
                    break;
                case ComplexDataEnum.InspectItems:
                    dataManager = new InspectItems();
                    break;
                case ComplexDataEnum.UserAdmin:
                    dataManager = new UserAdmin();
                    break;
                case ComplexDataEnum.UserRole:
                    dataManager = new UserRole();
                    break;
                case ComplexDataEnum.RolePopedom:
                    dataManager = new RolePopedom();
                    break;
                case ComplexDataEnum.SpecimenInfo:
                    dataManager = new SpecimenInfo();
                    break;
                case ComplexDataEnum.PatientInfo:
                    dataManager = new PatientInfo();
                    break;
                case ComplexDataEnum.Template:
                    dataManager = new Template();
                    break;
                // AbnormalFlag, DuplicateResult and QccMonth are served by classes named
                // AbnormalFalg, DuplicatedResult and QcMonth.
                case ComplexDataEnum.AbnormalFlag:
                    dataManager = new AbnormalFalg();
                    break;
                case ComplexDataEnum.TestResult:
                    dataManager = new TestResult();
                    break;
                case ComplexDataEnum.PicResult:
                    dataManager = new PicResult();
                    break;
                case ComplexDataEnum.DuplicateResult:
                    dataManager = new DuplicatedResult();
                    break;
                case ComplexDataEnum.ReportList:
                    dataManager = new ReportList();
                    break;
                case ComplexDataEnum.ReportQuery:
                    dataManager = new ReportQuery();
                    break;
                case ComplexDataEnum.AdvancedReportQurey:
                    break;
                case ComplexDataEnum.PositiveReport:
                    break;
                case ComplexDataEnum.PatientHistory:
                    dataManager = new PatientHistory();
                    break;
                case ComplexDataEnum.GeneralStatisticByTemplate:
                    dataManager = new GeneralStatisticByTemplate();
                    break;
                case ComplexDataEnum.GeneralStatisticByInspectItem:
                    dataManager = new GeneralStatisticByInspectItem();
                    break;
                case ComplexDataEnum.IncomeByDateByTemplate:
                    dataManager = new IncomeByDateByTemplate();
                    break;
                case ComplexDataEnum.IncomeByDateByInspectItem:
                    dataManager = new IncomeByDateByInspectItem();
                    break;
                case ComplexDataEnum.WorkLoadByTemplate:
                    dataManager = new WorkLoadByTemplate();
                    break;
                case ComplexDataEnum.WorkLoadByInspectItem:
                    dataManager = new WorkLoadByInspectItem();
                    break;
                case ComplexDataEnum.ItemValueDistribution:
                    break;
                case ComplexDataEnum.QcOutliner:
                    dataManager = new QcOutliner();
                    break;
                case ComplexDataEnum.QcDateRange:
                    dataManager = new QcDateRange();
                    break;
                case ComplexDataEnum.Qcc:
                    dataManager = new Qcc();
                    break;
                case ComplexDataEnum.QccInstrument:
                    dataManager = new QccInstrument();
                    break;
                case ComplexDataEnum.QccFileList:
                    dataManager = new QccFileList();
                    break;
                case ComplexDataEnum.QccMonth:
                    dataManager = new QcMonth();
                    break;
                case ComplexDataEnum.Qcr:
                    dataManager = new Qcr();
                    break;
                // QcrFileNo, QcrLotNo and QcrItems are served by the Qcc-named classes QccFileNo,
                // QccLotNo and QccItems; QccFileNo and QccItems both select from tblQcc.
                case ComplexDataEnum.QcrFileNo:
                    dataManager = new QccFileNo();
                    break;
                case ComplexDataEnum.QcrInstrument:
                    dataManager = new QcrInstrument();
                    break;
                case ComplexDataEnum.QcrLotNo:
                    dataManager = new QccLotNo();
                    break;
                case ComplexDataEnum.QcrItems:
                    dataManager = new QccItems();
                    break;
                case ComplexDataEnum.QcParam:
                    break;
                case ComplexDataEnum.QcInput:
                    break;
                case ComplexDataEnum.QcGraph:
                    break;
                case ComplexDataEnum.ReagentAdmin:
                    break;
                case ComplexDataEnum.Instrument:
                    dataManager = new Instrument();
                    break;
                case ComplexDataEnum.SysLog:
                    break;
                case ComplexDataEnum.QcrList:
                    dataManager = new QcrList();
                    break;
                case ComplexDataEnum.ModifyRecord:
                    break;
                // Because an unmatched value throws here rather than returning null, a null result
                // always comes from one of the listed cases that creates nothing.
                default:
                    throw new Exception("Nothing is impossible!");
            }
            return dataManager;
        }
    }
}
