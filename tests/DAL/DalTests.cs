/*
 * Exercises the data access layer end to end against a live database. Specimen info and instrument
 * results are saved through helpers from the statically imported Db class. They are read back
 * through managers that DataManagerFactroy creates for each ComplexDataEnum kind, through
 * FoundationDataManager for dictionary tables, or through DataAccess directly. Each test filters
 * on its own ID and day from NewId and NewDay. Asynchronous queries and transaction rollbacks
 * report back through events, which the tests wait on with a ManualResetEvent for at most 30
 * seconds.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using JalleTec;
using Quavito.DAL;
using Xunit;
using static LIS.Tests.DAL.Db;

namespace LIS.Tests.DAL
{
    // Through the data access layer against the SQL Server stand-in running the database script.
    public class DalTests
    {
        [Fact]
        public void SpecimenInfoIsSavedOncePerDayAndFoundByDay()
        {
            string id = NewId();
            DateTime day = NewDay();
            Assert.True(SaveSpecimen(id, day.AddHours(9), F("PatientName", DbType.String, "Rex")));
            // Another time on the same day updates that row instead of adding one.
            Assert.True(SaveSpecimen(id, day.AddHours(15), F("PatientName", DbType.String, "Max")));

            // The day is matched on its day, month and year parts, so the 9:00 and 15:00 saves
            // both pass the filter. A single row therefore shows that the second save did not
            // insert a new row.
            DataTable dt = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SpecimenInfo).SynQuery(
                "SpecimenID=@SpecimenID and DAY(InspectDate)=DAY(@Day) and MONTH(InspectDate)=MONTH(@Day) and YEAR(InspectDate)=YEAR(@Day)",
                P("@SpecimenID", DbType.String, id), P("@Day", DbType.DateTime, day));
            Assert.Single(dt.Rows);
            // The later save's value is the one kept.
            Assert.Equal("Max", dt.Rows[0]["PatientName"]);
        }

        [Fact]
        public void ReportRowFollowsSpecimenAndResults()
        {
            string id = NewId();
            DateTime day = NewDay();
            Assert.True(SaveSpecimen(id, day, F("PatientName", DbType.String, "Rex")));
            // Assert.Single on the non-generic row collection returns the only row as object,
            // hence the cast. It fails if the report query yields zero or several rows.
            DataRow r = (DataRow)Assert.Single(Reports(id).Rows);
            // A report built from specimen info alone carries the specimen's inspect time and a
            // result count of zero.
            Assert.Equal(day, r["InspectTime"]);
            Assert.True((bool)r["HaveSpecimenInfo"]);
            Assert.Equal(0, r["ResultNum"]);

            // SaveResult's return is compared with 1 as a row count. Two results for the same ID
            // on the same day both count into the one report row.
            Assert.Equal(1, SaveResult(id, day.AddHours(10), "BC-5000Vet"));
            Assert.Equal(1, SaveResult(id, day.AddHours(11), "BC-5000Vet"));
            r = (DataRow)Assert.Single(Reports(id).Rows);
            Assert.Equal(2, r["ResultNum"]);
            // The report follows the newest result: ReceiveTime is 11:00:05, five seconds after
            // the later result's time, and pInspectTime is 11:00 itself.
            Assert.Equal(day.AddHours(11).AddSeconds(5), r["ReceiveTime"]);
            Assert.Equal(day.AddHours(11), r["pInspectTime"]);
            Assert.Equal("BC-5000Vet", r["InstrumentModel"]);
            Assert.IsType<int>(r["DisplayTemplate"]);
        }

        [Fact]
        public void ResultWithoutSpecimenInfoStartsReportThatLaterInfoJoinsAndDeleteTakesAll()
        {
            string id = NewId();
            DateTime day = NewDay();
            // A result saved first creates the report row on its own, with HaveSpecimenInfo false
            // and one result.
            SaveResult(id, day.AddHours(8), "BC-2800Vet");
            DataRow r = (DataRow)Assert.Single(Reports(id).Rows);
            Assert.False((bool)r["HaveSpecimenInfo"]);
            Assert.Equal(1, r["ResultNum"]);

            // Specimen info saved later for the same ID and day joins that row instead of making a
            // second one.
            Assert.True(SaveSpecimen(id, day, F("PatientName", DbType.String, "Tom")));
            r = (DataRow)Assert.Single(Reports(id).Rows);
            Assert.True((bool)r["HaveSpecimenInfo"]);
            Assert.Equal("Tom", r["PatientName"]);

            // The delete passes a null transaction and affects one report row. The two empty
            // queries after it show that the picture results and the specimen info for the ID go
            // with it.
            Assert.Equal(1, DataManagerFactroy.CreateDataManager(ComplexDataEnum.CheckReportData)
                .SyncDelete(null, "SpecimenID=@SpecimenID and IsAudited = 0", P("@SpecimenID", DbType.String, id)));
            Assert.Empty(DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult)
                .SynQuery("SpecimenID=@SpecimenID", P("@SpecimenID", DbType.String, id)).Rows);
            Assert.Empty(DataManagerFactroy.CreateDataManager(ComplexDataEnum.SpecimenInfo)
                .SynQuery("SpecimenID=@SpecimenID", P("@SpecimenID", DbType.String, id)).Rows);
        }

        [Fact]
        public void DictionaryIsLoadedByItsProcedureAndSavedByCommandBuilder()
        {
            // The office name comes from NewId so that Find can pick out this test's row by name.
            string office = NewId();
            var (fm, dt) = Load(FoundationDataEnum.DeliverOfficeInformation);
            DataRow row = dt.NewRow();
            row["Display"] = true;
            row["OfficeName"] = office;
            dt.Rows.Add(row);
            // The row is added through the DeliverOfficeInformation kind and then found through
            // the Office kind, so both kinds read the same office rows.
            Assert.True(fm.SaveData(dt));

            (fm, dt) = Load(FoundationDataEnum.Office);
            Find(dt, office)["Remark"] = "changed";
            Assert.True(fm.SaveData(dt));

            (fm, dt) = Load(FoundationDataEnum.Office);
            Assert.Equal("changed", Find(dt, office)["Remark"]);
            // Delete only marks the row as Deleted. SaveData then removes it from the database,
            // and the reload shows it gone.
            Find(dt, office).Delete();
            Assert.True(fm.SaveData(dt));
            Assert.Null(Find(Load(FoundationDataEnum.Office).Item2, office));
        }

        /// <summary>
        /// Pairs a new manager with the table it filled, so the same manager can later save that
        /// table's changes. GetData fills the given table in place.
        /// </summary>
        static (FoundationDataManager, DataTable) Load(FoundationDataEnum kind)
        {
            var fm = new FoundationDataManager(kind);
            var dt = new DataTable();
            fm.GetData(dt);
            return (fm, dt);
        }

        /// <summary>
        /// Linear search by OfficeName that returns null when nothing matches. Deleted rows are
        /// skipped because reading their fields throws DeletedRowInaccessibleException.
        /// </summary>
        static DataRow Find(DataTable dt, string office)
        {
            foreach (DataRow r in dt.Rows)
                if (r.RowState != DataRowState.Deleted && office.Equals(r["OfficeName"]))
                    return r;
            return null;
        }

        [Fact]
        public void AsyncQueryRaisesQueryCompletedWithRowsOrError()
        {
            string id = NewId();
            Assert.True(SaveSpecimen(id, NewDay()));
            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QueryResult);
            QueryCompletedEventArgs done = null;
            var signal = new ManualResetEvent(false);
            // The handler keeps the event args and sets the signal. The test waits on it for up to
            // 30 seconds before reading dt or the error.
            manager.QueryCompleted += (s, e) => { done = e; signal.Set(); };

            DataTable dt = null;
            // dt goes in as null and comes back filled through ref. The filter uses the r alias of
            // the manager's own query.
            manager.Query(ref dt, "r.SpecimenID=@SpecimenID", P("@SpecimenID", DbType.String, id));
            Assert.True(signal.WaitOne(30000));
            Assert.Null(done.QueryException);
            Assert.Equal(id, ((DataRow)Assert.Single(dt.Rows))["SpecimenID"]);

            // Reset is needed here; otherwise WaitOne would return at once on the first query's
            // Set and read stale args.
            signal.Reset();
            // An unknown column makes the database fail. The failure arrives as a DbException in
            // QueryException rather than being thrown.
            manager.Query(ref dt, "r.NoSuchColumn = 1");
            Assert.True(signal.WaitOne(30000));
            Assert.IsAssignableFrom<DbException>(done.QueryException);
        }

        [Fact]
        public void WorkLoadGivesOfficeSubtotalAndTotalRows()
        {
            DateTime day = NewDay();
            string office = NewId();
            foreach (string id in new[] { NewId(), NewId() })
            {
                Assert.True(SaveSpecimen(id, day, F("DeliverOffice", DbType.String, office)));
                SaveResult(id, day.AddHours(9), "BC-2800Vet");
            }

            // Two specimens from one office on one day, each with a result from the same
            // instrument model, feed the statistics query.
            DataTable dt = DataManagerFactroy.CreateDataManager(ComplexDataEnum.LabCombineStatis).SynQuery(
                "r.InspectTime=@Day and s.DeliverOffice=@Office", P("@Day", DbType.DateTime, day), P("@Office", DbType.String, office));
            // One template row, the office subtotal, the grand total; each report counts once, at its template's price.
            Assert.Equal(3, dt.Rows.Count);
            foreach (DataRow r in dt.Rows)
            {
                // Both reports share one template, so each of the three rows counts 2 and prices 2
                // × 30.0 = 60.0.
                Assert.Equal(2, r["Num"]);
                Assert.Equal(2 * 30.0, r["Price"]);
            }
            // The two flags tell the rows apart: TotalOfDay 0 and Total 0 is the template row, 1
            // and 0 is the office subtotal, and 1 and 1 is the grand total.
            Assert.Equal(new byte[] { 0, 1, 1 }, new[] { (byte)dt.Rows[0]["TotalOfDay"], (byte)dt.Rows[1]["TotalOfDay"], (byte)dt.Rows[2]["TotalOfDay"] });
            Assert.Equal(new byte[] { 0, 0, 1 }, new[] { (byte)dt.Rows[0]["Total"], (byte)dt.Rows[1]["Total"], (byte)dt.Rows[2]["Total"] });
            // The subtotal row, second in order, carries the office name.
            Assert.Equal(office, dt.Rows[1]["Office"]);
        }

        [Fact]
        public void RolledBackTransactionLeavesNothing()
        {
            string id = NewId();
            var trans = new MyTransaction();
            var rolledBack = new ManualResetEvent(false);
            RollbackCompletedEventArgs done = null;
            trans.RollbackCompleted += (s, e) => { done = e; rolledBack.Set(); };
            // Begin must run before InnerTransaction is handed to SyncInsert, so that the insert
            // belongs to the transaction.
            trans.Begin();
            Assert.Equal(1, DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblSpecimenInfo).SyncInsert(trans.InnerTransaction,
                new() { F("InspectDate", DbType.DateTime, NewDay()), F("SpecimenID", DbType.String, id) }));
            // Rollback finishes through RollbackCompleted, which is waited for in the same way as
            // the async query.
            trans.Rollback();
            Assert.True(rolledBack.WaitOne(30000));
            Assert.Null(done.RollbackException);

            // After the rollback, neither specimen info nor a report row exists for the ID.
            Assert.Empty(DataManagerFactroy.CreateDataManager(ComplexDataEnum.SpecimenInfo)
                .SynQuery("SpecimenID=@SpecimenID", P("@SpecimenID", DbType.String, id)).Rows);
            Assert.Empty(Reports(id).Rows);
        }

        [Fact]
        public void ServerErrorReachesSqlExceptionNumber()
        {
            // RAISERROR with a literal message and severity 16 yields error number 50000. The
            // number and text must reach the caller unchanged through DataAccess.
            var ex = Assert.Throws<SqlException>(() =>
                DataAccess.ExecuteNonQuery(CommandType.Text, "RAISERROR('LabInfoSystem.Test.Message', 16, 1)"));
            Assert.Equal(50000, ex.Number);
            Assert.Equal("LabInfoSystem.Test.Message", ex.Errors[0].Message);
        }

        [Fact]
        public void PicManagerDrawsStoredHistogramsAndBitmaps()
        {
            string id = NewId();
            DateTime day = NewDay();
            // 256 four-byte integers that rise from 0 to 127 and fall back to 0. For example,
            // index 130 holds 255 - 130 = 125.
            byte[] hist = new byte[256 * 4];
            for (int i = 0; i < 256; i++)
                BitConverter.GetBytes(i < 128 ? i : 255 - i).CopyTo(hist, i * 4);
            // This result stores all three histograms together with their boundary and total
            // fields.
            SaveResult(id, day.AddHours(1), "BC-2800Vet",
                F("WBCHistogram", DbType.Binary, hist), F("RBCHistogram", DbType.Binary, hist), F("PLTHistogram", DbType.Binary, hist),
                F("WbcGranMid", DbType.Int32, 40), F("WbcGranRight", DbType.Int32, 90), F("WbcLyLeft", DbType.Int32, 10),
                F("WbcLyMid", DbType.Int32, 30), F("RbcLeft", DbType.Int32, 20), F("RbcRight", DbType.Int32, 200),
                F("PltLeft", DbType.Int32, 5), F("PltRight", DbType.Int32, 100), F("WbcTotal", DbType.Int32, 3),
                F("RbcTotal", DbType.Int32, 500), F("PltTotal", DbType.Int32, 40));
            // A blank 60×40 bitmap is GZip-compressed into EosHistogramBmp of a second result from
            // another model.
            var bmp = new MemoryStream();
            new Bitmap(60, 40).Save(bmp, ImageFormat.Bmp);
            SaveResult(id, day.AddHours(2), "BC-30Vet", F("EosHistogramBmp", DbType.Binary, GZip.Compress(bmp.ToArray())));

            DataTable rows = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult)
                .SynQuery("SpecimenID=@SpecimenID", P("@SpecimenID", DbType.String, id));
            Assert.Equal(2, rows.Rows.Count);
            // Clone copies only the columns. ImportRow then gives each DrawPic call a one-row
            // table of the same shape.
            DataTable vet2800 = rows.Clone(), vet30 = rows.Clone();
            vet30.ImportRow(rows.Rows[0]);     // newest first
            vet2800.ImportRow(rows.Rows[1]);

            // The histogram row yields WBC, RBC and PLT curves, while eos and diff stay null.
            PicManager.DrawPic(vet2800, out Image wbc, out Image rbc, out Image plt, out Image eos, out Image baso, out Image diff, "Dog", false);
            Assert.NotNull(wbc);
            Assert.NotNull(rbc);
            Assert.NotNull(plt);
            Assert.Null(eos);
            Assert.Null(diff);

            // The bitmap row yields no WBC curve, and eos comes back decompressed at its stored
            // 60×40 size.
            PicManager.DrawPic(vet30, out wbc, out rbc, out plt, out eos, out baso, out diff, "Cat", false);
            Assert.Null(wbc);
            Assert.Equal(new Size(60, 40), eos.Size);
        }
    }
}
