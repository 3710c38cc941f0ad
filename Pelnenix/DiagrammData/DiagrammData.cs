/*
 * Records a series of samples in memory, each holding three 16-bit raw readings, two flags, the
 * wall-clock time, a millisecond timestamp and a copy of four values read from a ParameterData
 * object at the moment of recording. Callers append with Add or CopyLastEntry, then read samples
 * back by position through getters that scale the raw integers into doubles. Save and Load move
 * the whole list to and from a versioned binary file. GetScaleMin and GetScaleMax scan one chosen
 * curve across all samples and return axis bounds rounded outward to a multiple of ten.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using Pelnenix.ParameterData;

namespace Pelnenix.DiagrammData
{
    /// <summary>
    /// Samples stay in the order they were appended, so index 0 is always the oldest and Count - 1
    /// the newest; Load replaces the whole list at once.
    /// </summary>
    public class DiagrammData
    {
        /// <summary>
        /// Picks the value that GetScaleMin and GetScaleMax scan; SCHALTAUSGANG and LAST_ENTRY fall
        /// to the default branch, so for them only the starting bound is used, giving -10 and 110.
        /// </summary>
        public enum CURVE_LIST
        {
            TRUEBUNG,
            ANALOG_AUSGANG,
            TEMPERATUR,
            SP1,
            SP2,
            SCHALTAUSGANG,
            MESSBEREICH_ANFANG,
            MESSBEREICH_ENDE,
            LAST_ENTRY
        }
        public enum YAXIS_LIST
        {
            Y1AXIS,
            Y2AXIS
        }

        /// <summary>
        /// Field order here must match the write order in Save and the read order in Load. The four
        /// doubles are copied on every Add, so each sample keeps the parameter values that applied
        /// when it was taken.
        /// </summary>
        struct DataEntry_typ
        {
            public Int16 Truebung;
            public Int16 Temperatur;
            public Int16 Strom;
            public bool sp1;
            public bool sp2;
            public DateTime time;
            public Int64 tickCount;
            public double SchaltpunktAus;
            public double SchaltpunktEin;
            public double MessbereichAnfang;
            public double MessbereichEnde;
        }
        /// <summary>
        /// Written as the first Int32 of every saved file; Load rejects any file whose header
        /// differs, so a change to the stored field layout needs a new number here.
        /// </summary>
        private int DiagrammFileVersion;
        private List<DataEntry_typ> DataList = new List<DataEntry_typ>();

        public DiagrammData()
        {
            DataList.Clear();
            DiagrammFileVersion = 1001;
        }
        /// <summary>
        /// Millisecond timestamp of the oldest sample, or 0 when the list is empty; GetTickCount(i)
        /// - TickStart gives the time elapsed since the first sample.
        /// </summary>
        public Int64 TickStart
        {
            get
            {
                if (Valid)
                {
                    return DataList[0].tickCount;
                }
                return 0;
            }
        }

        public void Clear()
        {
            DataList.Clear();
        }

        /// <summary>
        /// The raw values are mapped by position: mw1 to Truebung, mw2 to Temperatur and mw3 to
        /// Strom. They are stored unscaled, and the getters divide them later. para_data is only
        /// read here.
        /// </summary>
        public void Add(DateTime dt, Int16 mw1, Int16 mw2, Int16 mw3, bool sp1, bool sp2,
            ref ParameterData.ParameterData para_data)
        {
            DataEntry_typ entry = new DataEntry_typ();
            entry.time = dt;
            // Milliseconds from the 64-bit timestamp counter, which does not wrap as the 32-bit
            // Environment.TickCount does after about 24.9 days.
            entry.tickCount = Stopwatch.GetTimestamp() * 1000 / Stopwatch.Frequency;
            entry.Truebung = mw1;
            entry.Temperatur = mw2;
            entry.Strom = mw3;
            entry.sp1 = sp1;
            entry.sp2 = sp2;
            entry.SchaltpunktAus = para_data.SchaltpunktAus;
            entry.SchaltpunktEin = para_data.SchaltpunktEin;
            entry.MessbereichAnfang = para_data.MessbereichsAnfang;
            entry.MessbereichEnde = para_data.MessbereichsEnde;
            DataList.Add(entry);
        }
        public int Count
        {
            get
            {
                return DataList.Count;
            }
        }
        /// <summary>
        /// True once at least one sample exists; TickStart relies on this to avoid indexing an
        /// empty list.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (DataList.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Only the upper bound is checked, and an index at or past Count yields 0.0. The raw value
        /// is in tenths, so 253 becomes 25.3.
        /// </summary>
        public double GetTruebung(int index)
        {
            if (index < DataList.Count)
            {
                return DataList[index].Truebung / 10.0;
            }
            return 0.0;
        }
        public double GetTemperatur(int index)
        {
            if (index < DataList.Count)
            {
                return DataList[index].Temperatur / 10.0;
            }
            return 0.0;
        }
        /// <summary>
        /// Strom is stored in hundredths, so raw 1234 becomes 12.34.
        /// </summary>
        public double GetStrom(int index)
        {
            if (index < DataList.Count)
            {
                return DataList[index].Strom / 100.0;
            }
            return 0.0;
        }
        public bool GetSchaltStatus1(int index)
        {
            if (index < DataList.Count)
            {
                return DataList[index].sp1;
            }
            return false;
        }
        public bool GetSchaltStatus2(int index)
        {
            if (index < DataList.Count)
            {
                return DataList[index].sp2;
            }
            return false;
        }
        /// <summary>
        /// Point 1 maps to the stored SchaltpunktEin and point 2 to SchaltpunktAus, the reverse of
        /// the struct's field order.
        /// </summary>
        public double GetSchaltpunkt1(int index)
        {
            if (index < DataList.Count)
            {
                return DataList[index].SchaltpunktEin;
            }
            return 0.0;
        }
        public double GetSchaltpunkt2(int index)
        {
            if (index < DataList.Count)
            {
                return DataList[index].SchaltpunktAus;
            }
            return 0.0;
        }
        /// <summary>
        /// Taking the minimum returns the lower bound even if the two parameter values were stored
        /// the other way round, so Anfang 100 with Ende 0 gives 0.
        /// </summary>
        public double GetMessbereichAnfang(int index)
        {
            if (index < DataList.Count)
            {
                return Math.Min(DataList[index].MessbereichAnfang, DataList[index].MessbereichEnde);
            }
            return 0.0;
        }
        public double GetMessbereichEnde(int index)
        {
            if (index < DataList.Count)
            {
                // Returns the larger of the two bounds, as GetMessbereichAnfang returns the smaller.
                return Math.Max(DataList[index].MessbereichAnfang, DataList[index].MessbereichEnde);
            }
            return 0.0;
        }

        /// <summary>
        /// Unlike the value getters, this also rejects negative indexes, and it returns the default
        /// DateTime (DateTime.MinValue) when out of range.
        /// </summary>
        public DateTime GetTime(int index)
        {
            if ((index < DataList.Count) && (index >= 0))
            {
                return DataList[index].time;
            }
            return new DateTime();
        }
        public Int64 GetTickCount(int index)
        {
            if ((index < DataList.Count) && (index >= 0))
            {
                return DataList[index].tickCount;
            }
            return 0;
        }

        /// <summary>
        /// The file layout is an Int32 version, an Int32 count, then for each entry three Int16,
        /// two one-byte bools, two Int64 and four doubles, which is 56 bytes. FileMode.Create
        /// overwrites an existing file. Any exception makes the method return false.
        /// </summary>
        public bool Save(string fname)
        {
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Open(fname, FileMode.Create)))
                {
                    bw.Write(DiagrammFileVersion);
                    bw.Write(DataList.Count);
                    foreach (DataEntry_typ entry in DataList)
                    {
                        bw.Write(entry.Truebung);
                        bw.Write(entry.Temperatur);
                        bw.Write(entry.Strom);
                        bw.Write(entry.sp1);
                        bw.Write(entry.sp2);
                        // ToBinary keeps the DateTimeKind together with the ticks, so the
                        // FromBinary call in Load restores the same kind.
                        bw.Write(entry.time.ToBinary());
                        bw.Write(entry.tickCount);
                        bw.Write(entry.SchaltpunktAus);
                        bw.Write(entry.SchaltpunktEin);
                        bw.Write(entry.MessbereichAnfang);
                        bw.Write(entry.MessbereichEnde);
                    }
                    bw.Close();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false for a missing file, a wrong version, a non-positive count or any read
        /// exception. In every one of these cases the current list is left untouched.
        /// </summary>
        public bool Load(string fname)
        {
            if (false == File.Exists(fname))
            {
                return false;
            }
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(fname)))
                {
                    Int32 fileVersion = br.ReadInt32();
                    if (fileVersion != DiagrammFileVersion)
                    {
                        br.Close();
                        return false;
                    }
                    Int32 size = br.ReadInt32();
                    // A file saved from an empty list has count 0 and is rejected here, so it
                    // cannot be loaded back.
                    if (size <= 0)
                    {
                        br.Close();
                        return false;
                    }
                    // The entries are read into a new list, which replaces the old one only when
                    // the whole file was read. If the file ends early, the read throws and the
                    // list stays as it was.
                    List<DataEntry_typ> loaded = new List<DataEntry_typ>();
                    for (int i = 0; i < size; ++i)
                    {
                        DataEntry_typ entry = new DataEntry_typ();
                        entry.Truebung = br.ReadInt16();
                        entry.Temperatur = br.ReadInt16();
                        entry.Strom = br.ReadInt16();
                        entry.sp1 = br.ReadBoolean();
                        entry.sp2 = br.ReadBoolean();
                        entry.time = DateTime.FromBinary(br.ReadInt64());
                        entry.tickCount = br.ReadInt64();
                        entry.SchaltpunktAus = br.ReadDouble();
                        entry.SchaltpunktEin = br.ReadDouble();
                        entry.MessbereichAnfang = br.ReadDouble();
                        entry.MessbereichEnde = br.ReadDouble();
                        loaded.Add(entry);
                    }
                    DataList = loaded;
                    br.Close();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends a copy of the newest sample with the current time and a fresh timestamp. On an
        /// empty list the index -1 throws, the exception is swallowed and nothing is added.
        /// </summary>
        public void CopyLastEntry()
        {
            DataEntry_typ entry = new DataEntry_typ();
            try
            {
                entry = DataList[DataList.Count - 1];
                entry.time = DateTime.Now;
                // The added millisecond makes the copy's tick count strictly greater than that of
                // a sample recorded earlier in the same millisecond.
                entry.tickCount = Stopwatch.GetTimestamp() * 1000 / Stopwatch.Frequency + 1;
                DataList.Add(entry);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts from 0.0, so positive data never lifts the result above zero. An empty list or
        /// all-positive values give -10.
        /// </summary>
        public double GetScaleMin(CURVE_LIST curve)
        {
            double dMin = 0.0;
            for (int i = 0; i < Count; ++i)
            {
                switch (curve)
                {
                    case CURVE_LIST.TRUEBUNG:
                        dMin = Math.Min(dMin, GetTruebung(i));
                        break;
                    case CURVE_LIST.TEMPERATUR:
                        dMin = Math.Min(dMin, GetTemperatur(i));
                        break;
                    case CURVE_LIST.ANALOG_AUSGANG:
                        dMin = Math.Min(dMin, GetStrom(i));
                        break;
                    case CURVE_LIST.SP1:
                        dMin = Math.Min(dMin, GetSchaltpunkt1(i));
                        break;
                    case CURVE_LIST.SP2:
                        dMin = Math.Min(dMin, GetSchaltpunkt2(i));
                        break;
                    case CURVE_LIST.MESSBEREICH_ANFANG:
                        dMin = Math.Min(dMin, GetMessbereichAnfang(i));
                        break;
                    case CURVE_LIST.MESSBEREICH_ENDE:
                        dMin = Math.Min(dMin, GetMessbereichEnde(i));
                        break;
                    default:
                        break;
                }
            }
            // Rounds to the nearest ten and then steps one ten further down, so -23.4 becomes
            // -2.34, then -2, then -3, giving -30. Math.Round uses banker's rounding, so -15 gives
            // -2, then -3, giving -30.
            dMin = Math.Round(dMin / 10, 0) - 1;
            dMin *= 10;
            return dMin;
        }

        /// <summary>
        /// The starting floor is 23 for ANALOG_AUSGANG and 100 for every other curve, so the axis
        /// never ends below 30 or 110 respectively.
        /// </summary>
        public double GetScaleMax(CURVE_LIST curve)
        {
            double dMax = Double.MinValue;
            if (curve == CURVE_LIST.ANALOG_AUSGANG)
            {
                dMax = 23.0;
            }
            else
            {
                dMax = 100.0;
            }
            for (int i = 0; i < Count; ++i)
            {
                switch (curve)
                {
                    case CURVE_LIST.TRUEBUNG:
                        dMax = Math.Max(dMax, GetTruebung(i));
                        break;
                    case CURVE_LIST.TEMPERATUR:
                        dMax = Math.Max(dMax, GetTemperatur(i));
                        break;
                    case CURVE_LIST.ANALOG_AUSGANG:
                        dMax = Math.Max(dMax, GetStrom(i));
                        break;
                    case CURVE_LIST.SP1:
                        dMax = Math.Max(dMax, GetSchaltpunkt1(i));
                        break;
                    case CURVE_LIST.SP2:
                        dMax = Math.Max(dMax, GetSchaltpunkt2(i));
                        break;
                    case CURVE_LIST.MESSBEREICH_ANFANG:
                        dMax = Math.Max(dMax, GetMessbereichAnfang(i));
                        break;
                    case CURVE_LIST.MESSBEREICH_ENDE:
                        dMax = Math.Max(dMax, GetMessbereichEnde(i));
                        break;
                    default:
                        break;
                }
            }
            // Same outward rounding upward: a maximum of 147.3 becomes 14.73, then 15, then 16,
            // giving 160, while the floor of 100 alone gives 110.
            dMax = Math.Round(dMax / 10, 0) + 1;
            dMax *= 10;
            return dMax;
        }
    }
}
