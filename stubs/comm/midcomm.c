/*
 * Stand-in for the Windows instrument communication DLLs MidCommLib_15ID.dll, MidCommLib_XXID.dll
 * and CommProtocol.dll, whose imports the 005 wrappers (Quavito.MidCommLib) declare. One source,
 * built three times (stubs/Makefile): -DLIB_15ID -> bin/libMidCommLib_15ID.so, -DLIB_XXID ->
 * bin/libMidCommLib_XXID.so, -DLIB_HL7 -> bin/libCommProtocol.so, mapped by the <dllmap> lines of
 * bin/Quavito.MidCommLib.dll.config. Only the imports AlleNia calls are here. The Extract* calls
 * hand back records laid out exactly as the wrappers' structs (ANSI strings of SizeConst bytes
 * with the terminator, 4-byte BOOL/int/float, natural alignment).
 *
 * Links: a client (ID 1..MAXC) is made by Create*Client / MrAdd*Client and opened by Begin*:
 *   - network server: MrBeginNetServerComm, and BeginNetComm with an empty or 0.0.0.0 address:
 *     listens on the port (all addresses), one analyser at a time; when it leaves, the next one
 *     is accepted.
 *   - network client: BeginNetComm with an address, MrBeginNetClientCommAnsy: connects to the
 *     analyser at address:port, retrying each second until it answers; a lost link ends it.
 *   - serial: Begin*ComComm(id, "COMn", bps, parity 0 none/1 odd/2 even, hardware handshake):
 *     the tty named by the environment variable LIS_COMn if set, else /dev/ttyS(n-1); a name
 *     starting with '/' (Mono lists ports as /dev/tty*) is taken as the device path. Raw mode,
 *     8 data bits, 1 stop bit. A pty made by socat works (stubs/analyser/pty-cable.sh).
 * Read (ReadNetData, ReadComData, MrReadComData) waits for the next event: 1 = a message was
 * received (the Extract* calls then read it), 2 = connected (network; HL7 serial once at start),
 * -1 = the link ended or failed (End* was called, the connection dropped, or it could not be
 * opened; GetNetLastError gives errno); the XXID ReadComData returns 0 there.
 *
 * Framing: each message is STX (0x02), text, ETX (0x03). The receiver answers ACK (0x06) when
 * it took the message, NAK (0x15) when it could not (no known Type, too long). An empty frame
 * is a heartbeat (sent every 10 s of silence after MrSetHeartBeat) and gets no answer. The
 * text is kept as the raw data (ExtractDataBuf / MrExtractDataBuf, and what ParseLocalData reads
 * back from AlleNia's Dat files). It is lines of key=value ('\n' or "\r\n"; '#' lines skipped):
 *   Type=CTR|QCC|QCR                     blood count, QC setup, QC result (required)
 *   SampleId, TestTime, SendTime, SampleTime, AuditTime, Mode, AnaMode, RecheckFlag
 *                                        sample info (15ID: SendTime = DeliveryTime, SampleTime =
 *                                        DrawTime); AnimalId (XXID, VetID species number)
 *   Name (15ID; HL7 FirstName), FirstName, LastName, PatientType, Gender, Age, AgeType, Birthday,
 *   ChargeType, SampleSource, ChartNo, BedNo, MedicalCareNo, Department, Sender, Tester, Auditor,
 *   Remark, Diagnose, Custom1..Custom4   patient (15ID: ChargeType = FeeType, ChartNo = PatientNo,
 *                                        MedicalCareNo = MedicareNo, Sender = DeliveryPerson,
 *                                        Tester = TestPerson, Auditor = Assessor)
 *   Param=Name|Value|Unit|Low|High|HighLowFlag|AbnormalFlag|ActiveEdit|PassiveEdit|ReagentInvalid
 *                                        one per parameter, in order, trailing fields optional
 *                                        (15ID Flag = first char of HighLowFlag, EditFlag =
 *                                        ActiveEdit; XXID keeps Name, Value and its float)
 *   Alerts=w1,w2,w3,r1,r2,p              the six alert bytes (WBC1-3, RBC1-2, PLT bit masks)
 *   AlertFlags=WBC_LEFT_SHIFT_A,...      15ID sample alert flags that are set
 *   HistFlags=Rm,R1,R2,R3,R4,Pm,Ps,Pl    histogram flags that are set
 *   WbcHist=, RbcHist=, PltHist=         histogram values, comma separated (15ID 257 bytes,
 *                                        XXID 256 ints, HL7 one byte each: WBC/RBC up to 1024,
 *                                        PLT up to 128)
 *   WbcLines=LyLeft,LyMid,GranMid,GranRight[,Left,Mid,Right]  RbcLines=Left,Right
 *   PltLines=Left,Right                  histogram markers (XXID: the LRegion)
 *   WbcTotal, RbcTotal, PltTotal, DiffTotal, BasoTotal   cell counts
 *   DiffScatter=, BasoScatter=           scatter points as x,y,area triples, comma separated (HL7
 *                                        hands them over as the picture draw_scatter makes of them)
 *   FileNo, LotNo, ExpDate, Level        QC file (QCC and QCR); TestTime is the QCR time
 *   QccItem=Name|Unit|Mean|Range         QC setup item (up to 32; XXID 16)
 *   QcrItem=Name|Value|Unit|Low|High     QC result item (up to 32; XXID 28)
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <sys/mman.h>
#include <sys/socket.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif
#define EXPORT __attribute__((visibility("default")))
#define UNUSED_IN_SOME __attribute__((unused))   /* not every one of the three builds uses it */
#define MAXC 32
#define LOCAL_ID (MAXC + 1)
#define RAW_MAX 524288
#define RX_MAX (2 * RAW_MAX)
#define STX 0x02
#define ETX 0x03
#define ACK 0x06
#define NAK 0x15

/* ---- the records, as the wrappers' structs lay them out ---- */
#if defined(LIB_15ID)
typedef struct { char Name[18], Val[18], Unit[16], High[18], Low[18], Flag, EditFlag[2]; } param_t;
typedef struct { char Name[18], Unit[16], Mean[10], Range[10]; } qccf_t;
typedef struct { char Name[18], Value[10], Unit[16]; } qcrf_t;
typedef struct { unsigned char Value[257]; int Left, Right; } hist_t;
static struct rec {
    int type;
    struct { char SampleId[50], TestTime[20], DeliveryTime[20], DrawTime[20], Mode[41], AnaMode[41];
             int Alert[36]; } si;
    struct { char SampleId[50], Name[129], Gender[33]; int Age; char AgeType[21], FeeType[41],
             SampleSource[16], PatientNo[37], BedNo[37], MedicareNo[100], Department[129],
             DeliveryPerson[49], TestPerson[49], Assessor[49], Remark[201], Custom1[16], Custom2[16],
             Custom3[16], Custom4[16]; } pi;
    param_t para[33];
    unsigned char alerts[6];
    int hw[8];                                       /* HistWaring: Rm R1 R2 R3 R4 Pm Ps Pl */
    struct { unsigned char Value[257]; int LyLeft, LyMid, GranMid, GranRight; } wbc;
    hist_t rbc, plt;
    struct { int Baso, Diff, Wbc, Rbc, Plt; } total;
    struct { unsigned char Value[92928]; unsigned int Number; } diff, baso;
    struct { char FileNo[4], LotNo[32], ExpDate[20], Level[10]; qccf_t f[32]; } qcc;
    struct { char FileNo[4], LotNo[32], TestTime[20]; qcrf_t f[32]; } qcr;
    struct { unsigned char DataBuf[RAW_MAX]; int nDataBufLen; } raw;
} *recs[LOCAL_ID + 1];
#define NPARA 33
#define NQCC 32
#define NQCR 32
#elif defined(LIB_XXID)
typedef struct { char Name[18], strVal[18]; float fVal; } param_t;
typedef struct { char Name[18], Mean[10], Range[10]; float fMean, fRange; } qccf_t;
typedef struct { char Name[18], Value[10]; float fValue; } qcrf_t;
static struct rec {
    int type;
    struct { char SampleId[50], TestTime[20], Mode[21]; } si;
    char animal[16];
    param_t para[23];
    int hw[8];                                       /* HistWaring: Rm R1 R2 R3 R4 Pm Ps Pl */
    int wbc[256], rbc[256], plt[256];
    int lregion[8];      /* WbcGranMid WbcGranRight WbcLyLeft WbcLyMid RbcLeft RbcRight PltLeft PltRight */
    struct { char FileNo[4], LotNo[32], ExpDate[20]; qccf_t f[16]; } qcc;
    struct { char TestTime[20]; qcrf_t f[28]; } qcr;
    struct { unsigned char DataBuf[RAW_MAX]; int nDataBufLen; } raw;
} *recs[LOCAL_ID + 1];
#define NPARA 23
#define NQCC 16
#define NQCR 28
#elif defined(LIB_HL7)
typedef struct { char Name[18], Value[18], Unit[16], High[18], Low[18], HighlowFlag[2], AbnormalFlag[2],
                 ActiveEditFlag[2], PassiveEditFlag[2], ReagentInvalidFlag[2]; } param_t;
typedef struct { char Name[18], Unit[16], Mean[10], Range[10]; } qccf_t;
typedef struct { char Name[18], Value[10], Unit[16], High[10], Low[10]; } qcrf_t;
typedef struct { unsigned char Value[1024]; int Left, Right, Total, DataLen, MetaLen; } hist_t;
typedef struct { unsigned char Value[92928]; unsigned int Number; } scatter_t;
typedef struct { unsigned char pBuf[92470]; int nBufLen; } scatterbmp_t;
static struct rec {
    int type;
    struct { char SampleID[50], FirstName[129], LastName[129], PatientType[129], Gender[33]; int Age;
             char AgeType[21], Birthday[20], ChargeType[41], SampleSource[16], ChartNo[37], BedNo[37],
             MedicalCareNo[100], Department[129], Sender[49], Tester[49], Auditor[49], Remark[201],
             Diagnose[201], Custom1[16], Custom2[16], Custom3[16], Custom4[16]; } pi;
    struct { char SampleID[50], TestTime[20], SendTime[20], SampleTime[20], AuditTime[20], Mode[41],
             AnalyseMode[41], RecheckFlag[2]; } si;
    param_t para[33];
    unsigned char alerts[6];
    unsigned char hf[8];                             /* HistAbnormalFlag: rm r1 r2 r3 r4 pm pl ps */
    struct { unsigned char Value[1024]; int LyLeft, LyMid, GranMid, GranRight, Left, Mid, Right, Total,
             DataLen, MetaLen; } wbc;
    hist_t rbc, plt;
    scatter_t diff, baso;
    scatterbmp_t diffbmp, basobmp;
    int has_wbc, has_rbc, has_plt, has_diff, has_baso;
    struct { char FileNo[4], LotNo[32], ExpDate[20], Level[10]; qccf_t f[32]; } qcc;
    struct { char FileNo[4], LotNo[32], ExpDate[20], Level[10], TestTime[20]; qcrf_t f[32]; } qcr;
    struct { int ProtocolType, DataBufPtr, nBufLen; } raw;
    unsigned char *lowbuf;           /* the raw text, below 2 GB: the wrapper keeps its address in an int */
} *recs[LOCAL_ID + 1];
#define NPARA 33
#define NQCC 32
#define NQCR 32
#else
#error "build with -DLIB_15ID, -DLIB_XXID or -DLIB_HL7"
#endif
typedef struct rec rec_t;

/* ---- key=value text -> record ---- */
typedef struct { const char *key; size_t off, size; } sfield_t;
#define S(k, m) { k, offsetof(rec_t, m), sizeof(((rec_t *)0)->m) }
static const sfield_t sfields[] = {
#if defined(LIB_15ID)
    S("SampleId", si.SampleId), S("SampleId", pi.SampleId), S("TestTime", si.TestTime),
    S("TestTime", qcr.TestTime), S("SendTime", si.DeliveryTime), S("SampleTime", si.DrawTime),
    S("Mode", si.Mode), S("AnaMode", si.AnaMode), S("Name", pi.Name), S("Gender", pi.Gender),
    S("AgeType", pi.AgeType), S("ChargeType", pi.FeeType), S("SampleSource", pi.SampleSource),
    S("ChartNo", pi.PatientNo), S("BedNo", pi.BedNo), S("MedicalCareNo", pi.MedicareNo),
    S("Department", pi.Department), S("Sender", pi.DeliveryPerson), S("Tester", pi.TestPerson),
    S("Auditor", pi.Assessor), S("Remark", pi.Remark), S("Custom1", pi.Custom1), S("Custom2", pi.Custom2),
    S("Custom3", pi.Custom3), S("Custom4", pi.Custom4), S("FileNo", qcc.FileNo), S("FileNo", qcr.FileNo),
    S("LotNo", qcc.LotNo), S("LotNo", qcr.LotNo), S("ExpDate", qcc.ExpDate), S("Level", qcc.Level),
#elif defined(LIB_XXID)
    S("SampleId", si.SampleId), S("TestTime", si.TestTime), S("TestTime", qcr.TestTime),
    S("Mode", si.Mode), S("AnimalId", animal), S("FileNo", qcc.FileNo), S("LotNo", qcc.LotNo),
    S("ExpDate", qcc.ExpDate),
#else
    S("SampleId", si.SampleID), S("SampleId", pi.SampleID), S("TestTime", si.TestTime),
    S("TestTime", qcr.TestTime), S("SendTime", si.SendTime), S("SampleTime", si.SampleTime),
    S("AuditTime", si.AuditTime), S("Mode", si.Mode), S("AnaMode", si.AnalyseMode),
    S("RecheckFlag", si.RecheckFlag), S("Name", pi.FirstName), S("FirstName", pi.FirstName),
    S("LastName", pi.LastName), S("PatientType", pi.PatientType), S("Gender", pi.Gender),
    S("AgeType", pi.AgeType), S("Birthday", pi.Birthday), S("ChargeType", pi.ChargeType),
    S("SampleSource", pi.SampleSource), S("ChartNo", pi.ChartNo), S("BedNo", pi.BedNo),
    S("MedicalCareNo", pi.MedicalCareNo), S("Department", pi.Department), S("Sender", pi.Sender),
    S("Tester", pi.Tester), S("Auditor", pi.Auditor), S("Remark", pi.Remark), S("Diagnose", pi.Diagnose),
    S("Custom1", pi.Custom1), S("Custom2", pi.Custom2), S("Custom3", pi.Custom3), S("Custom4", pi.Custom4),
    S("FileNo", qcc.FileNo), S("FileNo", qcr.FileNo), S("LotNo", qcc.LotNo), S("LotNo", qcr.LotNo),
    S("ExpDate", qcc.ExpDate), S("ExpDate", qcr.ExpDate), S("Level", qcc.Level), S("Level", qcr.Level),
#endif
};

static void cpy(char *dst, size_t size, const char *src)
{
    size_t n = strlen(src);
    if (n >= size) n = size - 1;
    memcpy(dst, src, n);
    dst[n] = 0;
}

/* Splits s at sep into at most max fields (missing ones point at ""). */
static void split(char *s, char sep, char **f, int max)
{
    int i;
    for (i = 0; i < max; i++) {
        f[i] = s;
        if (*s) {
            char *e = strchr(s, sep);
            if (e) { *e = 0; s = e + 1; } else s += strlen(s);
        }
    }
}

/* Comma (or blank) separated numbers, decimal or 0x hex; other characters are skipped. */
static int ints(const char *s, int *v, int max)
{
    int n = 0;
    while (*s && n < max) {
        char *e;
        long x = strtol(s, &e, s[0] == '0' && (s[1] == 'x' || s[1] == 'X') ? 16 : 10);
        if (e == s) { s++; continue; }
        v[n++] = (int)x;
        s = e;
    }
    return n;
}

static int name_index(const char *name, const char *const *names, int n)
{
    int i;
    for (i = 0; i < n; i++)
        if (strcmp(name, names[i]) == 0) return i;
    return -1;
}

UNUSED_IN_SOME static const char *const hist_flags[8] = { "Rm", "R1", "R2", "R3", "R4", "Pm", "Ps", "Pl" };
#if defined(LIB_15ID)
static const char *const alert_flags[36] = {
    "WBC_LEFT_SHIFT_A", "WBC_RIGHT_SHIFT_A", "WBC_GRAN_A", "WBC_RBC_RESIST_A", "WBC_ABN_SCATTER_A",
    "WBC_ATL_A", "WBC_NEU_LOW", "WBC_NEU_HIGH", "WBC_LYM_LOW", "WBC_LYM_HIGH", "WBC_MON_HIGH",
    "WBC_EOS_HIGH", "WBC_BAS_HIGH", "WBC_COUNT_LOW", "WBC_COUNT_HIGH", "RBC_DISTRI", "RBC_ANISOCYTOSIS",
    "RBC_MICROCYTOSIS", "RBC_MACROCYTOSIS", "RBC_ERYTHROCYTOSIS", "RBC_AGGLUTINATION_A",
    "HGB_INTERFERENCE_A", "HGB_ANEMIA", "HGB_HYPOCHROMIA", "HGB_TURBIDITY_A", "RBC_DIMORPHIC",
    "RBC_IRON_DEFICIENCY_A", "PLT_PENIA", "PLT_THROMBOCYTOSIS", "PLT_DISTRIBUTION", "PLT_AGGLUTINATION_A",
    "PLT_MICROTHROMBOCY", "WBC_ASPABN", "WBC_WBCABN", "RBC_RBCHGBABN", "RBC_RBCHGBDOUBT" };
#elif defined(LIB_HL7)
static const char *const hl7_hist_flags[8] = { "Rm", "R1", "R2", "R3", "R4", "Pm", "Pl", "Ps" };
#endif

UNUSED_IN_SOME static void set_bytes(unsigned char *dst, int max, const char *s)
{
    int v[1024], i, n = ints(s, v, max < 1024 ? max : 1024);
    for (i = 0; i < n; i++) dst[i] = (unsigned char)v[i];
}

/* One key=value line; unknown keys are ignored. */
static void parse_line(rec_t *r, char *key, char *val, int *npara, int *nqcc, int *nqcr)
{
    size_t i;
    int v[8], n, k;
    char *f[10], list[1024], *tok;
    int found = 0;
    for (i = 0; i < sizeof sfields / sizeof sfields[0]; i++)
        if (strcmp(key, sfields[i].key) == 0) {
            cpy((char *)r + sfields[i].off, sfields[i].size, val);
            found = 1;
        }
    if (found) return;
    if (strcmp(key, "Type") == 0) {
        r->type = !strcmp(val, "CTR") ? 1 : !strcmp(val, "QCC") ? 2 : !strcmp(val, "QCR") ? 3 : 0;
    } else if (strcmp(key, "Param") == 0 && *npara < NPARA) {
        param_t *p = &r->para[(*npara)++];
        split(val, '|', f, 10);
        cpy(p->Name, sizeof p->Name, f[0]);
#if defined(LIB_XXID)
        cpy(p->strVal, sizeof p->strVal, f[1]);
        p->fVal = strtof(f[1], NULL);
#else
        cpy(p->Unit, sizeof p->Unit, f[2]);
        cpy(p->Low, sizeof p->Low, f[3]);
        cpy(p->High, sizeof p->High, f[4]);
#if defined(LIB_15ID)
        cpy(p->Val, sizeof p->Val, f[1]);
        p->Flag = f[5][0];
        cpy(p->EditFlag, sizeof p->EditFlag, f[7]);
#else
        cpy(p->Value, sizeof p->Value, f[1]);
        cpy(p->HighlowFlag, 2, f[5]);
        cpy(p->AbnormalFlag, 2, f[6]);
        cpy(p->ActiveEditFlag, 2, f[7]);
        cpy(p->PassiveEditFlag, 2, f[8]);
        cpy(p->ReagentInvalidFlag, 2, f[9]);
#endif
#endif
    } else if (strcmp(key, "QccItem") == 0 && *nqcc < NQCC) {
        qccf_t *q = &r->qcc.f[(*nqcc)++];
        split(val, '|', f, 4);
        cpy(q->Name, sizeof q->Name, f[0]);
        cpy(q->Mean, sizeof q->Mean, f[2]);
        cpy(q->Range, sizeof q->Range, f[3]);
#if defined(LIB_XXID)
        q->fMean = strtof(f[2], NULL);
        q->fRange = strtof(f[3], NULL);
#else
        cpy(q->Unit, sizeof q->Unit, f[1]);
#endif
    } else if (strcmp(key, "QcrItem") == 0 && *nqcr < NQCR) {
        qcrf_t *q = &r->qcr.f[(*nqcr)++];
        split(val, '|', f, 5);
        cpy(q->Name, sizeof q->Name, f[0]);
        cpy(q->Value, sizeof q->Value, f[1]);
#if defined(LIB_XXID)
        q->fValue = strtof(f[1], NULL);
#else
        cpy(q->Unit, sizeof q->Unit, f[2]);
#endif
#if defined(LIB_HL7)
        cpy(q->Low, sizeof q->Low, f[3]);
        cpy(q->High, sizeof q->High, f[4]);
#endif
    } else if (strcmp(key, "HistFlags") == 0 || strcmp(key, "AlertFlags") == 0) {
        cpy(list, sizeof list, val);
        for (tok = strtok(list, ", "); tok; tok = strtok(NULL, ", ")) {
            if (key[0] == 'H') {
#if defined(LIB_HL7)
                if ((k = name_index(tok, hl7_hist_flags, 8)) >= 0) r->hf[k] = 1;
#else
                if ((k = name_index(tok, hist_flags, 8)) >= 0) r->hw[k] = 1;
#endif
            }
#if defined(LIB_15ID)
            else if ((k = name_index(tok, alert_flags, 36)) >= 0) r->si.Alert[k] = 1;
#endif
        }
    }
#if !defined(LIB_XXID)
    else if (strcmp(key, "Alerts") == 0) set_bytes(r->alerts, 6, val);
    else if (strcmp(key, "Age") == 0) r->pi.Age = atoi(val);
#endif
    else if (strcmp(key, "WbcLines") == 0 || strcmp(key, "RbcLines") == 0 || strcmp(key, "PltLines") == 0) {
        memset(v, 0, sizeof v);
        n = ints(val, v, 7);
#if defined(LIB_15ID)
        if (key[0] == 'W') { r->wbc.LyLeft = v[0]; r->wbc.LyMid = v[1]; r->wbc.GranMid = v[2]; r->wbc.GranRight = v[3]; }
        else { hist_t *h = key[0] == 'R' ? &r->rbc : &r->plt; h->Left = v[0]; h->Right = v[1]; }
#elif defined(LIB_XXID)
        if (key[0] == 'W') { r->lregion[2] = v[0]; r->lregion[3] = v[1]; r->lregion[0] = v[2]; r->lregion[1] = v[3]; }
        else { int *l = &r->lregion[key[0] == 'R' ? 4 : 6]; l[0] = v[0]; l[1] = v[1]; }
#else
        if (key[0] == 'W') {
            r->wbc.LyLeft = v[0]; r->wbc.LyMid = v[1]; r->wbc.GranMid = v[2]; r->wbc.GranRight = v[3];
            r->wbc.Left = v[4]; r->wbc.Mid = v[5]; r->wbc.Right = v[6];
        } else { hist_t *h = key[0] == 'R' ? &r->rbc : &r->plt; h->Left = v[0]; h->Right = v[1]; }
#endif
        (void)n;
    } else if (strcmp(key, "WbcHist") == 0 || strcmp(key, "RbcHist") == 0 || strcmp(key, "PltHist") == 0) {
#if defined(LIB_15ID)
        set_bytes(key[0] == 'W' ? r->wbc.Value : key[0] == 'R' ? r->rbc.Value : r->plt.Value, 257, val);
#elif defined(LIB_XXID)
        ints(val, key[0] == 'W' ? r->wbc : key[0] == 'R' ? r->rbc : r->plt, 256);
#else
        int h[1024], j;
        unsigned char *dst = key[0] == 'W' ? r->wbc.Value : key[0] == 'R' ? r->rbc.Value : r->plt.Value;
        n = ints(val, h, 1024);
        for (j = 0; j < n; j++) dst[j] = (unsigned char)h[j];
        if (key[0] == 'W') { r->wbc.DataLen = n; r->wbc.MetaLen = 1; r->has_wbc = 1; }
        else if (key[0] == 'R') { r->rbc.DataLen = n; r->rbc.MetaLen = 1; r->has_rbc = 1; }
        else { r->plt.DataLen = n < 128 ? n : 128; r->plt.MetaLen = 1; r->has_plt = 1; }  /* the wrapper copies 128 */
#endif
    }
#if !defined(LIB_XXID)
    else if (strcmp(key, "DiffScatter") == 0 || strcmp(key, "BasoScatter") == 0) {
        int *pts = malloc(sizeof(int) * 92928);
        n = pts ? ints(val, pts, 92928) / 3 : 0;
        for (k = 0; k < n * 3; k++) (key[0] == 'D' ? r->diff.Value : r->baso.Value)[k] = (unsigned char)pts[k];
        (key[0] == 'D' ? &r->diff : &r->baso)->Number = n;
#if defined(LIB_HL7)
        if (key[0] == 'D') r->has_diff = 1; else r->has_baso = 1;
#endif
        free(pts);
    }
#if defined(LIB_15ID)
    else if (!strcmp(key, "WbcTotal")) r->total.Wbc = atoi(val);
    else if (!strcmp(key, "RbcTotal")) r->total.Rbc = atoi(val);
    else if (!strcmp(key, "PltTotal")) r->total.Plt = atoi(val);
    else if (!strcmp(key, "DiffTotal")) r->total.Diff = atoi(val);
    else if (!strcmp(key, "BasoTotal")) r->total.Baso = atoi(val);
#else
    else if (!strcmp(key, "WbcTotal")) r->wbc.Total = atoi(val);
    else if (!strcmp(key, "RbcTotal")) r->rbc.Total = atoi(val);
    else if (!strcmp(key, "PltTotal")) r->plt.Total = atoi(val);
#endif
#endif
}

/* Fills r from the message text; returns the data type (1 CTR, 2 QCC, 3 QCR) or 0. */
static int parse(rec_t *r, const unsigned char *txt, int len)
{
    char *buf, *line, *next, *eq;
    int npara = 0, nqcc = 0, nqcr = 0;
    if (len <= 0 || len > RAW_MAX || !(buf = malloc(len + 1))) return 0;
    memcpy(buf, txt, len);
    buf[len] = 0;
#if defined(LIB_HL7)
    {   unsigned char *low = r->lowbuf;
        memset(r, 0, offsetof(rec_t, lowbuf));
        r->lowbuf = low;
        memcpy(low, txt, len);
        r->raw.ProtocolType = 5;
        r->raw.DataBufPtr = (int)(intptr_t)low;
        r->raw.nBufLen = len; }
#else
    memset(r, 0, offsetof(rec_t, raw));
    memcpy(r->raw.DataBuf, txt, len);
    memset(r->raw.DataBuf + len, 0, sizeof r->raw.DataBuf - len);
    r->raw.nDataBufLen = len;
#endif
    for (line = buf; line; line = next) {
        next = strchr(line, '\n');
        if (next) *next++ = 0;
        line[strcspn(line, "\r")] = 0;
        if (*line == '#' || !(eq = strchr(line, '='))) continue;
        *eq = 0;
        parse_line(r, line, eq + 1, &npara, &nqcc, &nqcr);
    }
    free(buf);
    return r->type;
}

/* ---- links ---- */
enum { NONE, SERVER, CLIENT, SERIAL };
typedef struct {
    int used, kind, lfd, fd, is_sock, err, stop, in_read, was_connected, announced, heartbeat;
    pthread_t reader;
    int has_reader;
    char host[256];
    int port;
    time_t last_io;
    unsigned char *rx;
    int rxlen;
} link_t;
static link_t links[LOCAL_ID + 1];
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;

UNUSED_IN_SOME static void *low_alloc(size_t size)
{
    uintptr_t a;
    for (a = 0x10000000; a + size < 0x7f000000; a += 0x1000000) {
        void *p = mmap((void *)a, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (p == MAP_FAILED) continue;
        if ((uintptr_t)p == a) return p;
        munmap(p, size);
    }
    return NULL;
}

static rec_t *new_rec(int id)
{
    if (!recs[id] && (recs[id] = calloc(1, sizeof(rec_t)))) {
#if defined(LIB_HL7)
        if (!(recs[id]->lowbuf = low_alloc(RAW_MAX))) { free(recs[id]); recs[id] = NULL; }
#endif
    }
    return recs[id];
}

static int add_client(void)
{
    int id, got = 0;
    pthread_mutex_lock(&mu);
    for (id = 1; id <= MAXC && !got; id++)
        if (!links[id].used && new_rec(id) && (links[id].rx = malloc(RX_MAX))) {
            links[id].used = 1;
            links[id].lfd = links[id].fd = -1;
            got = id;
        }
    pthread_mutex_unlock(&mu);
    return got;
}

static link_t *get_link(int id) { return id >= 1 && id <= MAXC && links[id].used ? &links[id] : NULL; }

static void close_fds(link_t *l)
{
    if (l->fd >= 0) close(l->fd);
    if (l->lfd >= 0) close(l->lfd);
    l->fd = l->lfd = -1;
}

/* Stops the link: a Read in progress returns -1 and closes the descriptors. */
static int end_link(int id)
{
    link_t *l = get_link(id);
    if (!l) return -1;
    pthread_mutex_lock(&mu);
    l->stop = 1;
    if (l->in_read) {
        if (l->fd >= 0) shutdown(l->fd, SHUT_RDWR);
        if (l->lfd >= 0) shutdown(l->lfd, SHUT_RDWR);
    } else close_fds(l);
    pthread_mutex_unlock(&mu);
    return 0;
}

/* Makes l ready for a new Begin: waits for a Read still running on the old link to leave. */
static void reset_link(link_t *l, int kind)
{
    int i;
    pthread_mutex_lock(&mu);
    l->stop = 1;
    for (i = 0; l->in_read && i < 200; i++) {
        pthread_mutex_unlock(&mu);
        usleep(10000);
        pthread_mutex_lock(&mu);
    }
    close_fds(l);
    l->kind = kind;
    l->stop = l->err = l->was_connected = l->announced = l->has_reader = l->rxlen = 0;
    l->last_io = time(NULL);
    pthread_mutex_unlock(&mu);
}

UNUSED_IN_SOME static int begin_net(int id, const char *ip, int port, int server)
{
    link_t *l = get_link(id);
    struct sockaddr_in sa;
    int one = 1;
    if (!l) return -1;
    reset_link(l, server ? SERVER : CLIENT);
    l->is_sock = 1;
    l->port = port;
    cpy(l->host, sizeof l->host, ip ? ip : "");
    if (!server) return 0;
    memset(&sa, 0, sizeof sa);
    sa.sin_family = AF_INET;
    sa.sin_port = htons(port);
    sa.sin_addr.s_addr = htonl(INADDR_ANY);
    if ((l->lfd = socket(AF_INET, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0
        || setsockopt(l->lfd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one) < 0
        || bind(l->lfd, (struct sockaddr *)&sa, sizeof sa) < 0 || listen(l->lfd, 1) < 0) {
        l->err = errno;
        close_fds(l);
        l->kind = NONE;
        return -1;
    }
    return 0;
}

static speed_t baud(int bps)
{
    switch (bps) {
    case 1200: return B1200;
    case 2400: return B2400;
    case 4800: return B4800;
    case 19200: return B19200;
    case 38400: return B38400;
    case 57600: return B57600;
    case 115200: return B115200;
    default: return B9600;
    }
}

/* "COMn" -> $LIS_COMn or /dev/ttyS(n-1); a path is taken as it is. */
static void com_path(const char *com, char *out, size_t size)
{
    char env[32];
    const char *p;
    if (com && !strncasecmp(com, "COM", 3) && isdigit((unsigned char)com[3])) {
        snprintf(env, sizeof env, "LIS_COM%d", atoi(com + 3));
        if ((p = getenv(env)) && *p) cpy(out, size, p);
        else snprintf(out, size, "/dev/ttyS%d", atoi(com + 3) - 1);
    } else cpy(out, size, com ? com : "");
}

static int begin_com(int id, const char *com, int bps, int parity, int hand)
{
    link_t *l = get_link(id);
    char path[256];
    struct termios t;
    if (!l) return -1;
    reset_link(l, SERIAL);
    l->is_sock = 0;
    com_path(com, path, sizeof path);
    if ((l->fd = open(path, O_RDWR | O_NOCTTY | O_NONBLOCK | O_CLOEXEC)) < 0) {
        l->err = errno;
        l->kind = NONE;
        return -1;
    }
    if (tcgetattr(l->fd, &t) == 0) {
        cfmakeraw(&t);
        cfsetispeed(&t, baud(bps));
        cfsetospeed(&t, baud(bps));
        t.c_cflag &= ~(PARENB | PARODD | CSTOPB | CSIZE | CRTSCTS);
        t.c_cflag |= CS8 | CLOCAL | CREAD;
        if (parity == 1) t.c_cflag |= PARENB | PARODD;
        if (parity == 2) t.c_cflag |= PARENB;
        if (hand) t.c_cflag |= CRTSCTS;
        tcsetattr(l->fd, TCSANOW, &t);
        tcflush(l->fd, TCIFLUSH);
    }
    return 0;
}

static int send_bytes(link_t *l, const void *b, size_t n)
{
    l->last_io = time(NULL);
    return (l->is_sock ? send(l->fd, b, n, MSG_NOSIGNAL) : write(l->fd, b, n)) == (ssize_t)n ? 0 : -1;
}

static int try_connect(link_t *l)
{
    struct addrinfo hints, *ai = NULL;
    char port[16];
    struct pollfd p;
    int e = 0, fl;
    socklen_t len = sizeof e;
    memset(&hints, 0, sizeof hints);
    hints.ai_family = AF_INET;
    hints.ai_socktype = SOCK_STREAM;
    snprintf(port, sizeof port, "%d", l->port);
    if ((e = getaddrinfo(l->host, port, &hints, &ai)) != 0) { l->err = EHOSTUNREACH; return -1; }
    l->fd = socket(AF_INET, SOCK_STREAM | SOCK_CLOEXEC | SOCK_NONBLOCK, 0);
    if (l->fd >= 0 && connect(l->fd, ai->ai_addr, ai->ai_addrlen) < 0 && errno == EINPROGRESS) {
        p.fd = l->fd; p.events = POLLOUT;
        e = poll(&p, 1, 1000) == 1 && getsockopt(l->fd, SOL_SOCKET, SO_ERROR, &e, &len) == 0 ? e : ETIMEDOUT;
    } else e = l->fd < 0 ? errno : 0;
    freeaddrinfo(ai);
    if (e) { l->err = e; close(l->fd); l->fd = -1; return -1; }
    fl = fcntl(l->fd, F_GETFL);
    fcntl(l->fd, F_SETFL, fl & ~O_NONBLOCK);
    return 0;
}

/* Takes the next whole frame out of rx: 1 = a message now in the record, 0 = none yet. */
static int take_frame(link_t *l, rec_t *r)
{
    unsigned char *s = memchr(l->rx, STX, l->rxlen), *e;
    int len;
    if (!s) { l->rxlen = 0; return 0; }
    if (s > l->rx) { l->rxlen -= s - l->rx; memmove(l->rx, s, l->rxlen); }
    if (!(e = memchr(l->rx + 1, ETX, l->rxlen - 1))) {
        if (l->rxlen == RX_MAX) { l->rxlen = 0; send_bytes(l, "\x15", 1); }
        return 0;
    }
    len = e - l->rx - 1;
    if (len > 0) {
        unsigned char reply = parse(r, l->rx + 1, len) ? ACK : NAK;
        send_bytes(l, &reply, 1);
        len = reply == ACK;
    }
    l->rxlen -= e + 1 - l->rx;
    memmove(l->rx, e + 1, l->rxlen);
    return len > 0;
}

static int read_link(int id)
{
    link_t *l = get_link(id);
    rec_t *r = recs[id];
    struct pollfd p;
    int ret = 0, n;
    if (!l) return -1;
    pthread_mutex_lock(&mu);
    if (l->stop || l->kind == NONE || (l->has_reader && !pthread_equal(l->reader, pthread_self()))) {
        if (!l->stop && l->kind == NONE && !l->err) l->err = ENOTCONN;
        pthread_mutex_unlock(&mu);
        return -1;
    }
    l->reader = pthread_self();
    l->has_reader = 1;
    l->in_read++;
    pthread_mutex_unlock(&mu);
    while (!ret) {
        if (l->stop) { ret = -1; break; }
        if (l->fd >= 0 && take_frame(l, r)) { ret = 1; break; }
        if (l->kind == SERVER && l->fd < 0) {
            p.fd = l->lfd; p.events = POLLIN;
            if (poll(&p, 1, 200) == 1 && !l->stop) {
                if ((l->fd = accept4(l->lfd, NULL, NULL, SOCK_CLOEXEC)) >= 0) {
                    l->rxlen = 0; l->last_io = time(NULL); ret = 2;
                } else if (errno != EINTR && errno != EAGAIN) { l->err = errno; ret = -1; }
            }
            continue;
        }
        if (l->kind == CLIENT && l->fd < 0) {
            if (l->was_connected) { ret = -1; break; }
            if (try_connect(l) == 0) { l->was_connected = 1; l->rxlen = 0; l->last_io = time(NULL); ret = 2; }
            else for (n = 0; n < 5 && !l->stop; n++) usleep(200000);
            continue;
        }
#if defined(LIB_HL7)
        if (l->kind == SERIAL && !l->announced) { l->announced = 1; ret = 2; break; }
#endif
        p.fd = l->fd; p.events = POLLIN;
        n = poll(&p, 1, 200);
        if (l->stop) { ret = -1; break; }
        if (n == 1) {
            n = read(l->fd, l->rx + l->rxlen, RX_MAX - l->rxlen);
            if (n > 0) { l->rxlen += n; continue; }
            if (n < 0 && (errno == EINTR || errno == EAGAIN)) continue;
            if (l->kind == SERIAL) { usleep(200000); continue; }   /* pty with no peer yet */
            l->err = n < 0 ? errno : ECONNRESET;
            close(l->fd);
            l->fd = -1;
            if (l->kind == CLIENT) ret = -1;                        /* a server waits for the next one */
        } else if (l->heartbeat && time(NULL) - l->last_io >= 10 && send_bytes(l, "\x02\x03", 2) < 0) {
            l->err = errno;
            close(l->fd);
            l->fd = -1;
            if (l->kind == CLIENT) ret = -1;
        }
    }
    pthread_mutex_lock(&mu);
    l->in_read--;
    if (l->stop) close_fds(l);
    pthread_mutex_unlock(&mu);
    return ret;
}

static rec_t *rec_of(int id) { return id >= 1 && id <= LOCAL_ID && recs[id] ? recs[id] : NULL; }

static int parse_local(const unsigned char *buf, int len)
{
    rec_t *r;
    pthread_mutex_lock(&mu);
    r = new_rec(LOCAL_ID);
    pthread_mutex_unlock(&mu);
    return r && parse(r, buf, len) ? LOCAL_ID : 0;
}

/* A record with nothing in it, for extracts before any message (the wrappers dereference). */
static rec_t empty;
#define REC(id) (rec_of(id) ? rec_of(id) : &empty)

/* ---- exports ---- */
#if defined(LIB_15ID) || defined(LIB_XXID)
EXPORT unsigned short CreateComClient(const char *protocol, const char *model) { (void)protocol; (void)model; return add_client(); }
EXPORT int BeginComComm(unsigned short id, const char *com, int bps, int parity, int hand) { return begin_com(id, com, bps, parity, hand); }
EXPORT int EndComComm(unsigned short id) { return end_link(id); }
EXPORT unsigned short ParseLocalData(int protocol, const char *model, const unsigned char *buf, int len) { (void)protocol; (void)model; return parse_local(buf, len); }
EXPORT int ExtractIntDataType(unsigned short id) { return REC(id)->type; }
EXPORT void *ExtractDataBuf(unsigned short id) { return &REC(id)->raw; }
EXPORT void *ExtractParameter(unsigned short id) { return REC(id)->para; }
EXPORT void *ExtractSampleInfo(unsigned short id) { return &REC(id)->si; }
EXPORT void *ExtractQcc(unsigned short id) { return &REC(id)->qcc; }
EXPORT void *ExtractQcr(unsigned short id) { return &REC(id)->qcr; }
EXPORT void *ExtractHistWaring(unsigned short id) { return REC(id)->hw; }
EXPORT void *ExtractWbcInBin(unsigned short id) { return &REC(id)->wbc; }
EXPORT void *ExtractRbcInBin(unsigned short id) { return &REC(id)->rbc; }
EXPORT void *ExtractPltInBin(unsigned short id) { return &REC(id)->plt; }
#endif
#if defined(LIB_15ID)
EXPORT unsigned short CreateNetClient(const char *protocol, const char *model) { (void)protocol; (void)model; return add_client(); }
EXPORT int BeginNetComm(unsigned short id, const char *ip, int port)
{
    return begin_net(id, ip, port, !ip || !*ip || !strcmp(ip, "0.0.0.0"));
}
EXPORT int EndNetComm(unsigned short id) { return end_link(id); }
EXPORT int ReadNetData(unsigned short id) { return read_link(id); }
EXPORT int ReadComData(unsigned short id) { return read_link(id); }
EXPORT int GetNetLastError(unsigned short id) { link_t *l = get_link(id); return l ? l->err : 0; }
EXPORT void *ExtractPatientInfo(unsigned short id) { return &REC(id)->pi; }
EXPORT void *ExtractAbnomalAlert(unsigned short id) { return REC(id)->alerts; }
EXPORT void *ExtractTotal(unsigned short id) { return &REC(id)->total; }
EXPORT void *ExtractDiffInBin(unsigned short id) { return &REC(id)->diff; }
EXPORT void *ExtractBasoInBin(unsigned short id) { return &REC(id)->baso; }
EXPORT void *ExtractDiffInBitmap(unsigned short id) { (void)id; return NULL; }
EXPORT void *ExtractBasoInBitmap(unsigned short id) { (void)id; return NULL; }
#endif
#if defined(LIB_XXID)
EXPORT int ReadComData(unsigned short id) { int r = read_link(id); return r < 0 ? 0 : r; }
EXPORT void *ExtractLRegion(unsigned short id) { return REC(id)->lregion; }
EXPORT const char *ExtractAnimalId(unsigned short id) { return REC(id)->animal; }
#endif
#if defined(LIB_HL7)
/* A scatter as the picture the callers read (ScatterBmp): an uncompressed BMP, 256 x 256 pixels, 4 bits
   a pixel, white ground, black axes at the left and bottom, each point (x, y from 0 to 255, y upwards)
   a 2 x 2 dot in the colour of its area (x,y,area). */
static void *draw_scatter(scatterbmp_t *b, const scatter_t *s)
{
    static const int head[13] = { 118 + 128 * 256, 0, 118, 40, 256, 256, 1 | 4 << 16, 0, 128 * 256, 2835, 2835, 16, 0 };
    static const unsigned int colour[16] = { 0xffffff, 0x000000, 0x808080, 0x1f4fd0, 0x20a020, 0x9030c0,
        0xe02020, 0xf08000, 0x008080, 0x8b4513, 0xe000e0, 0x808000, 0x000080, 0x006400, 0x800000, 0xff69b4 };
    unsigned char *p = b->pBuf, *px = p + 118;         /* rows of 128 bytes, bottom row first */
    unsigned int i, n = s->Number < sizeof s->Value / 3 ? s->Number : sizeof s->Value / 3;
    int k, x, y;
    memset(p, 0, 118 + 128 * 256);
    p[0] = 'B'; p[1] = 'M';
    for (k = 0; k < 13; k++) memcpy(p + 2 + 4 * k, &head[k], 4);     /* little-endian, as BMP */
    for (k = 0; k < 16; k++) { p[54 + 4 * k] = colour[k] & 0xff; p[55 + 4 * k] = colour[k] >> 8 & 0xff; p[56 + 4 * k] = colour[k] >> 16; }
    for (k = 2; k < 256; k++) {                          /* the axes, colour 1, on row 2 and column 2 */
        px[128 * 2 + k / 2] |= k % 2 ? 0x01 : 0x10;
        px[128 * k + 1] |= 0x10;
    }
    for (i = 0; i < n; i++)
        for (k = 0; k < 4; k++) {
            x = s->Value[3 * i] + k % 2; y = s->Value[3 * i + 1] + k / 2;
            if (x > 255 || y > 255) continue;
            px[128 * y + x / 2] = x % 2 ? (px[128 * y + x / 2] & 0xf0) | (2 + s->Value[3 * i + 2] % 14)
                                        : (px[128 * y + x / 2] & 0x0f) | (2 + s->Value[3 * i + 2] % 14) << 4;
        }
    b->nBufLen = 118 + 128 * 256;
    return b;
}

EXPORT int MrAddNetClient(const char *protocol, const char *encoding) { (void)protocol; (void)encoding; return add_client(); }
EXPORT int MrAddComClient(const char *protocol, const char *encoding) { (void)protocol; (void)encoding; return add_client(); }
EXPORT int MrSetHeartBeat(int id) { link_t *l = get_link(id); if (l) l->heartbeat = 1; return l ? 0 : -1; }
EXPORT int MrBeginNetServerComm(int id, const char *ip, int port) { (void)ip; return begin_net(id, "", port, 1); }
EXPORT int MrBeginNetClientCommAnsy(int id, const char *ip, int port) { return begin_net(id, ip, port, 0); }
EXPORT int MrEndNetServerComm(int id) { return end_link(id); }
EXPORT int MrEndNetClientComm(int id) { return end_link(id); }
EXPORT int MrBeginComComm(int id, const char *com, int bps, int parity, int hand) { return begin_com(id, com, bps, parity, hand); }
EXPORT int MrEndComComm(int id) { return end_link(id); }
EXPORT int MrReadComData(int id) { return read_link(id); }
EXPORT int MrParseLocalData(const char *protocol, const unsigned char *buf, int len) { (void)protocol; return parse_local(buf, len); }
EXPORT const char *MrExtractDataType(int id)
{
    static const char *const names[4] = { "", "CTR", "QCC", "QCR" };
    int t = REC(id)->type;
    return names[t >= 0 && t <= 3 ? t : 0];
}
EXPORT void *MrExtractDataBuf(int id) { return &REC(id)->raw; }
EXPORT void *MrExtractPatientInfo(int id) { return &REC(id)->pi; }
EXPORT void *MrExtractSampleInfo(int id) { return &REC(id)->si; }
EXPORT void *MrExtractParameters(int id) { return REC(id)->para; }
EXPORT void *MrExtractAbnormalAlerts(int id) { return REC(id)->alerts; }
EXPORT void *MrExtractHistAbnormalAlerts(int id) { return REC(id)->hf; }
EXPORT void *MrExtractQcc(int id) { return &REC(id)->qcc; }
EXPORT void *MrExtractQcr(int id) { return &REC(id)->qcr; }
EXPORT void *MrExtractWbcInBin(int id) { return REC(id)->has_wbc ? &REC(id)->wbc : NULL; }
EXPORT void *MrExtractRbcInBin(int id) { return REC(id)->has_rbc ? &REC(id)->rbc : NULL; }
EXPORT void *MrExtractPltInBin(int id) { return REC(id)->has_plt ? &REC(id)->plt : NULL; }
/* The scatters go out as pictures, not as points: the callers store and draw the picture alone. */
EXPORT void *MrExtractDiffInBin(int id) { (void)id; return NULL; }
EXPORT void *MrExtractBasoInBin(int id) { (void)id; return NULL; }
EXPORT void *MrExtractWbcInBmp(int id) { (void)id; return NULL; }
EXPORT void *MrExtractRbcInBmp(int id) { (void)id; return NULL; }
EXPORT void *MrExtractPltInBmp(int id) { (void)id; return NULL; }
EXPORT void *MrExtractEosInBmp(int id) { (void)id; return NULL; }
EXPORT void *MrExtractDiffInBmp(int id) { return REC(id)->has_diff ? draw_scatter(&REC(id)->diffbmp, &REC(id)->diff) : NULL; }
EXPORT void *MrExtractBasoInBmp(int id) { return REC(id)->has_baso ? draw_scatter(&REC(id)->basobmp, &REC(id)->baso) : NULL; }
#endif
