/*
 * Loads the lookup lists for patient, specimen and staff combo boxes into the shared DataSet
 * App.dsxComboBox and binds them to their controls. Either InitializeDataSource, through
 * FoundationDataManager, or InitializeDataSourceEx, through direct table queries, fills the set
 * with one case-sensitive DataTable per list. Each table is named after the ControlNames member of
 * the combo it feeds. One loader must run before InitializeXComboBox or InitializeXhComboBox,
 * which walk every table in the set, parse its name back to a ControlNames value and hand the
 * table to that control. Table names must be unique within a DataSet, so loading twice without
 * clearing the set throws DuplicateNameException at the first repeated name.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Quavito.Controls;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.FunctionLayer.AccessControl;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// 初始化下拉列表
    /// </summary>
    public static class InitXComboBox
    {
        /// <summary>
        /// Fills one table per list in a fixed order. A SqlException ends the method silently:
        /// tables already added stay in App.dsxComboBox and the rest are absent, so the binding
        /// methods simply never reach those combos.
        /// </summary>
        public static void InitializeDataSource()
        {
            try
            {
                //病人类型
                DataTable patientTypeTable = new DataTable(ControlNames.comboPatientType.ToString());
                // CaseSensitive makes string comparisons in this table's Select, filter and sort
                // operations distinguish upper from lower case.
                patientTypeTable.CaseSensitive = true;
                FoundationDataManager PatientTypeManager = new FoundationDataManager(FoundationDataEnum.PatientType);
                PatientTypeManager.GetData(patientTypeTable);
                // The binding methods parse the name given in the constructor above to find the
                // combo, so it must be a ControlNames member.
                App.dsxComboBox.Tables.Add(patientTypeTable);

                //性别
                DataTable genderTable = new DataTable(ControlNames.comboGender.ToString());
                genderTable.CaseSensitive = true;
                FoundationDataManager GenderManager = new FoundationDataManager(FoundationDataEnum.Gender);
                GenderManager.GetData(genderTable);
                App.dsxComboBox.Tables.Add(genderTable);

                //年龄单位
                DataTable ageUnitTable = new DataTable(ControlNames.comboAgeType.ToString());
                ageUnitTable.CaseSensitive = true;
                FoundationDataManager AgeUnitManager = new FoundationDataManager(FoundationDataEnum.AgeUnit);
                AgeUnitManager.GetData(ageUnitTable);
                App.dsxComboBox.Tables.Add(ageUnitTable);


                //收费类型
                DataTable chargeTypeTable = new DataTable(ControlNames.comboChargeType.ToString());
                chargeTypeTable.CaseSensitive = true;
                FoundationDataManager ChargeTypeManager = new FoundationDataManager(FoundationDataEnum.ChargeType);
                ChargeTypeManager.GetData(chargeTypeTable);
                App.dsxComboBox.Tables.Add(chargeTypeTable);


                //送检科室
                DataTable officeTable = new DataTable(ControlNames.comboDeliverOffice.ToString());
                officeTable.CaseSensitive = true;
                FoundationDataManager DeliverOfficeManager = new FoundationDataManager(FoundationDataEnum.Office);
                DeliverOfficeManager.GetData(officeTable);
                App.dsxComboBox.Tables.Add(officeTable);

                //病人地区
                DataTable districtTable = new DataTable(ControlNames.comboPatientDistrict.ToString());
                districtTable.CaseSensitive = true;
                FoundationDataManager PatientDistrictManager = new FoundationDataManager(FoundationDataEnum.District);
                PatientDistrictManager.GetData(districtTable);
                App.dsxComboBox.Tables.Add(districtTable);

                //标本类型
                DataTable specimenTypeTable = new DataTable(ControlNames.comboSpecimenType.ToString());
                specimenTypeTable.CaseSensitive = true;
                FoundationDataManager SpecimenTypeManager = new FoundationDataManager(FoundationDataEnum.ReportBloodType);
                SpecimenTypeManager.GetData(specimenTypeTable);
                App.dsxComboBox.Tables.Add(specimenTypeTable);

                //标本状态
                DataTable specimenAppraiseTable = new DataTable(ControlNames.comboSpecimenAppraise.ToString());
                specimenAppraiseTable.CaseSensitive = true;
                FoundationDataManager SpecimenAppraiseManager = new FoundationDataManager(FoundationDataEnum.SpecimenAppraise);
                SpecimenAppraiseManager.GetData(specimenAppraiseTable);
                App.dsxComboBox.Tables.Add(specimenAppraiseTable);

                //送检医生
                DataTable delivererTable = new DataTable(ControlNames.comboSpecimenDeliverer.ToString());
                delivererTable.CaseSensitive = true;
                FoundationDataManager SpecimenDeliverer = new FoundationDataManager(FoundationDataEnum.DoctorName);
                SpecimenDeliverer.GetData(delivererTable);
                App.dsxComboBox.Tables.Add(delivererTable);

                //检验操作者
                DataTable inspectorTable = new DataTable(ControlNames.xComInspector.ToString());
                inspectorTable.CaseSensitive = true;
                // Filled from the same FoundationDataEnum.DoctorName source as the deliverer list,
                // whereas InitializeDataSourceEx builds the inspector list from tblUsers.
                FoundationDataManager UserManager = new FoundationDataManager(FoundationDataEnum.DoctorName);
                UserManager.GetData(inspectorTable);
                App.dsxComboBox.Tables.Add(inspectorTable);

                //临床诊断
                DataTable diagnosisTable = new DataTable(ControlNames.comboDignoses.ToString());
                diagnosisTable.CaseSensitive = true;
                FoundationDataManager DignosesManager = new FoundationDataManager(FoundationDataEnum.Diagnosis);
                DignosesManager.GetData(diagnosisTable);
                App.dsxComboBox.Tables.Add(diagnosisTable);

                // Common remarks come last in the order, so a failure in any earlier load leaves
                // this list unloaded.
                DataTable remarkTable = new DataTable(ControlNames.comboRemark.ToString());
                remarkTable.CaseSensitive = true;
                FoundationDataManager RemarkManager = new FoundationDataManager(FoundationDataEnum.Remark);
                RemarkManager.GetData(remarkTable);
                App.dsxComboBox.Tables.Add(remarkTable);
            }
            catch (System.Data.SqlClient.SqlException)
            {
            }
        }

        /// <summary>
        /// Builds the same kinds of tables by querying each database table directly, plus a species
        /// list and a user-based inspector list. A query that returns null is skipped without any
        /// message, and that combo is then left unbound.
        /// </summary>
        public static void InitializeDataSourceEx()
        {

            try
            {
                ISqlOperation sqlOprate = new CSqlOperation("tblPatientType");
                // Column order matters: the binding methods take Columns[0] as the display column,
                // so the name field comes first, followed by the two columns named exactly
                // FirstMnemonic and SecondMnemonic.
                string[] fieldArray = new string[]
                {
                    "PatientTypeName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                // The second argument limits the rows to those with Display = 1, so entries marked
                // hidden are left out of the list.
                DataTable tempTable = sqlOprate.Query(fieldArray, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    // Renaming the returned table to the combo's ControlNames member is what later
                    // links it to its control.
                    tempTable.TableName = ControlNames.comboPatientType.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                sqlOprate = new CSqlOperation("tblSpecies");
                string[] fieldArray1 = new string[]
                {
                    "SpeciesName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray1, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    // Species is loaded only here, so the control dictionaries passed to the
                    // binding methods need a comboSpecies entry; a missing key throws
                    // KeyNotFoundException in both of them.
                    tempTable.TableName = ControlNames.comboSpecies.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                sqlOprate = new CSqlOperation("tblGender");
                string[] fieldArray2 = new string[]
                {
                    "GenderName", 
                    "FirstMnemonic",
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray2, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboGender.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                sqlOprate = new CSqlOperation("tblAgeUnit");
                string[] fieldArray3 = new string[]
                {
                    "AgeUnitName",
                    "FirstMnemonic",
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray3, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboAgeType.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }


                sqlOprate = new CSqlOperation("tblChargeType");
                string[] fieldArray4 = new string[]
                {
                    "ChargeTypeName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray4, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboChargeType.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                sqlOprate = new CSqlOperation("tblOffice");
                string[] fieldArray5 = new string[]
                {
                    "OfficeName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray5, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboDeliverOffice.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                sqlOprate = new CSqlOperation("tblDistrict");
                string[] fieldArray6 = new string[]
                {
                    "DistrictName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray6, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboPatientDistrict.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                sqlOprate = new CSqlOperation("tblSpecimenType");
                string[] fieldArray7 = new string[]
                {
                    "SpecimenTypeName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray7, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboSpecimenType.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }
                sqlOprate = new CSqlOperation("tblSpecimenAppraise");
                string[] fieldArray8 = new string[]
                {
                    "SpecimenAppraiseName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray8, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboSpecimenAppraise.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                // Users are read with no row filter and carry UserID, UserName and UserGroup
                // instead of mnemonic columns; InitializeXhComboBox special-cases this table to
                // bind by those names.
                ISqlOperation userOpr = new CSqlOperation("tblUsers");
                string[] userFields = new string[]
                {
                    "UserID", 
                    "UserName", 
                    "UserGroup"
                };
                DataTable userTable = userOpr.Query(userFields, "");
                if (userTable != null)
                {
                    userTable.CaseSensitive = true;
                    // A failure while filtering, such as unboxing a DBNull UserGroup into the
                    // enum, stops filtering at that row. Rows already deleted are still dropped,
                    // and rows not yet checked stay in the list.
                    try
                    {
                        foreach (DataRow userRow in userTable.Rows)
                        {
                            // UserGroup is a flag set: a row is kept when it contains every bit of
                            // InputGroup or every bit of AdministratorGroup. For example,
                            // InputGroup | AuditingGroup keeps the row, while AuditingGroup alone
                            // deletes it.
                            UserGroup group = (UserGroup)userRow["UserGroup"];
                            if ((group & UserGroup.InputGroup) != UserGroup.InputGroup
                                && (group & UserGroup.AdministratorGroup) != UserGroup.AdministratorGroup)
                            {
                                // For a row in Unchanged state, Delete only marks it Deleted, so
                                // the Rows collection does not shrink while foreach walks it.
                                userRow.Delete();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Commits the deletions, so only input and administrator users remain as rows
                    // when the table is bound.
                    userTable.AcceptChanges();
                    userTable.TableName = ControlNames.xComInspector.ToString();
                    App.dsxComboBox.Tables.Add(userTable);
                }

                sqlOprate = new CSqlOperation("tblDoctors");
                string[] fieldArray10 = new string[]
                {
                    "DoctorName", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray10, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboSpecimenDeliverer.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }

                sqlOprate = new CSqlOperation("tblDiagnosis");
                string[] fieldArray11 = new string[]
                {
                    "Diagnosis", 
                    "FirstMnemonic", 
                    "SecondMnemonic"
                };
                tempTable = sqlOprate.Query(fieldArray11, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboDignoses.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }


                sqlOprate = new CSqlOperation("tblCommonRemark");
                string[] fieldArray12 = new string[]
                {
                    "CommonRemarkName" ,
                    "FirstMnemonic", 
                    "SecondMnemonic" 
            };
                tempTable = sqlOprate.Query(fieldArray12, "Display = 1");
                if (tempTable != null)
                {
                    tempTable.CaseSensitive = true;
                    tempTable.TableName = ControlNames.comboRemark.ToString();
                    App.dsxComboBox.Tables.Add(tempTable);
                }
            }
            catch (TechPlatform.ExceptionHandle.SqlConnectionErrorException ex)
            {
                // A connection failure shows its detail and any other exception is logged. Either
                // way every table after the failing query stays unloaded, while the tables already
                // added remain.
                System.Windows.Forms.MessageBox.Show(ex.Detail, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
            }
        }

        /// <summary>
        /// 绑定下拉列表的值类型
        /// </summary>
        /// <param name="dicCtrl"></param>
        public static void InitializeXComboBox(Dictionary<int, ControlInfoEx<System.Windows.Forms.Control>> dicCtrl)
        {
            // Every table in the shared set must map to a control here, and nothing is caught.
            // Enum.Parse throws ArgumentException for a name that is not a ControlNames member,
            // and the int-keyed dictionary throws KeyNotFoundException for a missing control. A
            // control that is not an XinComboBox becomes null and fails at InitComboBox.
            foreach (System.Data.DataTable dt in App.dsxComboBox.Tables)
            {
                // ControlNames.Parse is Enum.Parse; the parsed member's integer value is then used
                // as the dictionary key.
                ControlNames ctrlName = (ControlNames)ControlNames.Parse(typeof(ControlNames), dt.TableName);
                XinComboBox comboBox = dicCtrl[(int)ctrlName].control as XinComboBox;
                // The first column becomes the display text, and FirstMnemonic and SecondMnemonic
                // must exist in the table under those names.
                comboBox.InitComboBox(dt, dt.Columns[0].ColumnName, "FirstMnemonic", "SecondMnemonic");
            }
        }

        /// <summary>
        /// 初始化下拉列表框数据源
        /// </summary>
        public static void InitializeXhComboBox(Dictionary<ControlNames, ControlInfoEx<System.Windows.Forms.Control>> dicCtrl)
        {
            // Same walk as InitializeXComboBox, but keyed directly by ControlNames. A table whose
            // name is not a ControlNames member makes Enum.Parse throw ArgumentException, and the
            // catch skips to the next table. A missing dictionary entry throws
            // KeyNotFoundException, which is not an ArgumentException and so is not caught.
            foreach (System.Data.DataTable dt in App.dsxComboBox.Tables)
            {
                try
                {
                    ControlNames ctrlName = (ControlNames)System.Enum.Parse(typeof(ControlNames), dt.TableName);
                    XhComboBox comboBox = dicCtrl[ctrlName].control as XhComboBox;

                    switch (ctrlName)
                    {
                        //检验者特殊化,不以第一个字段为默认值
                        case ControlNames.xComInspector:
                            // Binds by the UserName and UserID columns kept by the user query
                            // rather than by column position and mnemonics.
                            comboBox.InitComboBox(dt, "UserName", "UserID");
                            break;

                        //标本状态特殊化，如果设置了基础信息录血同步，则置空不进行赋值。
                        case ControlNames.comboSpecimenAppraise:
                            // When AllowInputBloodWithBasicInfo is on, the combo is never given
                            // this table.
                            if (!App.config.sysSetCfg.AllowInputBloodWithBasicInfo)
                            {
                                comboBox.InitComboBox(dt, dt.Columns[0].ColumnName, "FirstMnemonic", "SecondMnemonic");
                            }
                            break;

                        default:
                            comboBox.InitComboBox(dt, dt.Columns[0].ColumnName, "FirstMnemonic", "SecondMnemonic");
                            break;
                    }
                }
                catch (System.ArgumentException)
                {
                    // Skips only this table; later tables in the set are still bound.
                    continue;
                }
            }
        }
    }
}
