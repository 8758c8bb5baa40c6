/*
 * Test data helpers that write specimens and results through the program's own savers, and read
 * reports back through its SampleList2 query. F wraps a field name and value in a parameter.
 * SaveSpecimen and SaveResult put their key fields first and add the caller's extra FieldValues
 * after them. NewId and NewDay give each test a specimen number and a day of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Quavito.DAL;

namespace LIS.Tests.DAL
{
    // Rows as AlleNia and the LIS write them, each test on its own specimen number and day so that runs
    // against the one stand-in database do not meet.
    static class Db
    {
        /// <summary>
        /// One Random shared by every test thread; Random is not thread-safe, so NewDay locks on
        /// it.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes; the first 12 after a "T" make a
        /// 13-character ID such as "T3f2a9c0d1b7e".
        /// </summary>
        public static string NewId() => "T" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public static DateTime NewDay()
        {
            lock (random)
                return new DateTime(2100, 1, 1).AddDays(random.Next(30000));
        }

        public static DbParameter P(string name, DbType type, object value) => DataAccess.CreateParameter(name, type, value);

        public static FieldValue F(string field, DbType type, object value)
        {
            FieldValue fv;
            fv.Field = field;
            fv.param = P("@" + field, type, value);
            return fv;
        }

        public static bool SaveSpecimen(string id, DateTime inspectDate, params FieldValue[] more)
        {
            // InspectDate and SpecimenID come before the caller's fields, and the saver's bool is
            // returned unchanged.
            var list = new List<FieldValue> { F("InspectDate", DbType.DateTime, inspectDate), F("SpecimenID", DbType.String, id) };
            list.AddRange(more);
            return SpecimenInfoSaver.SaveSpecimenInfo(list);
        }

        public static int SaveResult(string id, DateTime inspectTime, string model, params FieldValue[] more)
        {
            // ReceiveTime is five seconds after InspectTime and Instrument is "Vet-" plus the
            // model. ClassCode is 0 only for "BC-2800Vet" and 1 for any other model.
            var list = new List<FieldValue>
            {
                F("SpecimenID", DbType.String, id), F("InspectTime", DbType.DateTime, inspectTime),
                F("ReceiveTime", DbType.DateTime, inspectTime.AddSeconds(5)), F("Instrument", DbType.String, "Vet-" + model),
                F("InstrumentModel", DbType.String, model), F("ClassCode", DbType.Int32, model == "BC-2800Vet" ? 0 : 1)
            };
            list.AddRange(more);
            return DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult).SyncInsert(null, list);
        }

        public static DataTable Reports(string id) =>
            DataManagerFactroy.CreateDataManager(ComplexDataEnum.SampleList2).SynQuery("r.SpecimenID=@SpecimenID", P("@SpecimenID", DbType.String, id));
    }
}
