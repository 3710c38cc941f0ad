/*
 * Keeps two blocks of 16-bit words, a factory calibration block and a user parameter block, and
 * decodes them into the public fields. SetRohdaten stores the caller's list object itself, not a
 * copy, and decodes it at once. GetRohdaten hands that same list object back, and
 * Rohdaten2Parameter decodes the stored list again. Enum values serve as word positions. User
 * values are scaled by the decimal-place count in the factory block, so decoding the user block
 * needs the factory block set first. Text is packed two 8-bit characters per word, high byte
 * first.
 */
using System;
using System.Collections.Generic;

namespace Pelnenix.ParameterData
{
    public class ParameterData
    {
        /// <summary>
        /// Factory block, indexed by ET01_WERKS_ABGLEICH_LIST and read without bounds checks. It
        /// must hold at least 28 words, up to DAC_LED, or decoding throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private List<short> WerksAbgleichRohDaten = new List<short>();
        /// <summary>
        /// User block, indexed by ET01_ANWENDER_PARAMETER_LIST. Numeric reads go through
        /// GetAnwenderDaten, which gives 0 for a missing index, so a short list does not throw
        /// there.
        /// </summary>
        private List<short> AnwenderRohDaten = new List<short>();

        public string DeviceInfoString = "";
        public int DacMin;
        public int DacMax;
        public int KommaPos;
        public int GrundMessbereichsAnfang_RohDaten;
        public int GrundMessbereichsEnde_RohDaten;
        public int Gain;
        public int Einheit;
        public int EnableParametrierung;
        public string Seriennummer;
        public uint DacLED;

        public string Bezeichnung;
        public double MessbereichsAnfang;
        public double MessbereichsEnde;
        public double DampingTemperatur;
        public double DampingTruebung;
        public int Nullpunktsfenster;
        public double SchaltpunktAus;
        public double SchaltpunktEin;
        public double SchaltpunktDelay;
        public int SchaltpunktFunktion;
        public double AusgangMin;
        public double AusgangMax;
        public double AusgangError;
        public int Display;
        public int UserOffset;
        public int UserDarkPoint;
        public double Schaltpunkt2Aus;
        public double Schaltpunkt2Ein;
        public double Schaltpunkt2Delay;
        public int Schaltpunkt2Funktion;

        public int Keylock;

        /// <summary>
        /// Sizes match the enum ranges: ADC_0..ADC_100 is five words, DAC_0..DAC_100 is three, and
        /// the temperature ADC has min and max.
        /// </summary>
        public uint[] Adc = new uint[5];
        public uint[] Dac = new uint[3];
        public uint[] Temperatur_adc = new uint[2];

        /// <summary>
        /// Selects which block SetRohdaten, GetRohdaten and Rohdaten2Parameter act on.
        /// </summary>
        public enum ET01_PARAMETER_TYP
        {
            WERKSABGLEICH,
            ANWENDERPARAMETER,
        };

        public void WerksAbgleichRohdaten2Parameter()
        {
            int ix;

            // DAC_0 is 5, so this copies words 0 to 4. Casting a negative short to uint wraps, so
            // -1 becomes 4294967295.
            for (ix = 0; ix < (int)ParameterData.ET01_WERKS_ABGLEICH_LIST.DAC_0; ix++)
            {
                Adc[ix] = (uint)WerksAbgleichRohDaten[ix];
            }

            // DAC_MIN - DAC_0 = 8 - 5 = 3, so words 5, 6 and 7 fill Dac[0..2].
            for (ix = 0; ix < ((int)ParameterData.ET01_WERKS_ABGLEICH_LIST.DAC_MIN - (int)ParameterData.ET01_WERKS_ABGLEICH_LIST.DAC_0); ix++)
            {
                Dac[ix] = (uint)WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.DAC_0 + ix];
            }

            DacMin = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.DAC_MIN];

            DacMax = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.DAC_MAX];

            Temperatur_adc[0] = (uint)WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.TEMPERATUR_ADC_MIN];

            Temperatur_adc[1] = (uint)WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.TEMPERATUR_ADC_MAX];

            KommaPos = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.KOMMA_POS];

            GrundMessbereichsAnfang_RohDaten = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MIN];

            GrundMessbereichsEnde_RohDaten = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MAX];

            Gain = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.GAIN];

            Einheit = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.EINHEIT];

            EnableParametrierung = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.ENALBLE_PARAMETRIERUNG];

            DacLED = (uint)WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.DAC_LED];


            // Decodes the 16 characters in SN1..SN8 through the property getter.
            Seriennummer = SeriennummerRohdaten;
        }

        public void AnwenderparameterRohdaten2Parameter()
        {
            double teiler;

            // teiler is 10 to the power of the factory KOMMA_POS word. For example, KOMMA_POS 2
            // gives 100, so a raw range of 1234 becomes 12.34.
            teiler = GetTeiler();

            MessbereichsAnfang = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.MB_USER_MIN);
            MessbereichsAnfang = MessbereichsAnfang / teiler;

            MessbereichsEnde = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.MB_USER_MAX);
            MessbereichsEnde = MessbereichsEnde / teiler;

            // Display, UserOffset, Keylock, the switch-point functions and the dark point stay
            // raw, with no scaling.
            Display = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.DISPLAY);
            DampingTemperatur = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.DAMPING_TEMPERATUR);
            // Damping and delay words are tenths: raw 25 gives 2.5. The output words further down
            // are hundredths: raw 2000 gives 20.0.
            DampingTemperatur = DampingTemperatur / 10.0;
            DampingTruebung = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.DAMPING_TRUEBUNG);
            DampingTruebung = DampingTruebung / 10.0;

            UserOffset = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.USER_OFFSET);
            AusgangMin = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.I_GRENZ_MIN);
            AusgangMin = AusgangMin / 100.0;
            AusgangMax = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.I_GRENZ_MAX);
            AusgangMax = AusgangMax / 100.0;
            AusgangError = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.I_ERROR);
            AusgangError = AusgangError / 100.0;
            Keylock = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.KEYLOCK);

            Bezeichnung = GetBezeichnung();

            Nullpunktsfenster = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.NULLPUNKT);

            SchaltpunktAus = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_A);
            SchaltpunktAus = SchaltpunktAus / teiler;

            SchaltpunktEin = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_E);
            SchaltpunktEin = SchaltpunktEin / teiler;
            SchaltpunktDelay = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_DELAY);
            SchaltpunktDelay = SchaltpunktDelay / 10.0;

            SchaltpunktFunktion = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_FKT);

            Schaltpunkt2Aus = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP2_A);
            Schaltpunkt2Aus = Schaltpunkt2Aus / teiler;
            Schaltpunkt2Ein = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP2_E);
            Schaltpunkt2Ein = Schaltpunkt2Ein / teiler;
            Schaltpunkt2Delay = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP2_DELAY);
            Schaltpunkt2Delay = Schaltpunkt2Delay / 10.0;

            Schaltpunkt2Funktion = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP2_FKT);
            UserDarkPoint = GetAnwenderDaten(ParameterData.ET01_ANWENDER_PARAMETER_LIST.USER_DARK_POINT);
        }

        /// <summary>
        /// Decodes the stored list again, for example after the SeriennummerRohdaten setter has
        /// changed raw words. Any other typ does nothing.
        /// </summary>
        public void Rohdaten2Parameter(ET01_PARAMETER_TYP typ)
        {
            switch (typ)
            {
                case ET01_PARAMETER_TYP.WERKSABGLEICH:
                    WerksAbgleichRohdaten2Parameter();
                    break;
                case ET01_PARAMETER_TYP.ANWENDERPARAMETER:
                    AnwenderparameterRohdaten2Parameter();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The getter reads eight words starting at SN1 and splits each into high then low byte.
        /// Word 0x4142 yields "AB". No trimming is done, so padding spaces stay in the result.
        /// </summary>
        public string SeriennummerRohdaten
        {
            get
            {
                string seriennummer = "";

                for (int ix = 0; ix < 8; ix++)
                {
                    short pair = (WerksAbgleichRohDaten[(int)ET01_WERKS_ABGLEICH_LIST.SN1 + ix]);
                    seriennummer = seriennummer + ((char)((pair >> 8) & 0xff));
                    seriennummer = seriennummer + ((char)(pair & 0xff));
                }
                return seriennummer;                
            }
            set
            {
                // Packs value two characters per word and pads missing positions with spaces.
                // "AB1" gives 0x4142, 0x3120 and then six 0x2020. Only the first 16 characters are
                // used. Only raw words change; the Seriennummer field updates at the next factory
                // decode.
                try
                {
                    for (int n = 0; n < 8; n++)
                    {
                        short pair;
                        if (((n * 2) < value.Length))
                        {
                            pair = (short)(value[(n * 2)] << 8);
                        }
                        else
                        {
                            pair = (short)((Convert.ToChar(' ')) << 8);
                        }
                        if (((n * 2) + 1 < value.Length))
                        {
                            pair = (short)(pair + value[(n * 2) + 1]);
                        }
                        else
                        {
                            pair = (short)(pair + (Convert.ToChar(' ')));
                        }
                        WerksAbgleichRohDaten[(int)ET01_WERKS_ABGLEICH_LIST.SN1 + n] = pair;
                    }
                }
                catch(Exception)
                {
                    // Reached on any exception, for example a null value. It sets all eight words
                    // to 0x2020, two spaces.
                    for (int n = 0; n < 8; n++)
                    {
                        WerksAbgleichRohDaten[(int)ET01_WERKS_ABGLEICH_LIST.SN1 + n] = 0x2020;
                    }
                }
            }

        }

        /// <summary>
        /// Multiplies by 10 once per unit of KOMMA_POS. A zero or negative value leaves the divisor
        /// at 1. It reads the factory list directly, so it throws if that list is too short.
        /// </summary>
        public double GetTeiler()
        {
            double teiler = 1;

            for (int ix = 0; ix < WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.KOMMA_POS]; ix++)
            {
                teiler *= 10;
            }

            return teiler;
        }

        /// <summary>
        /// The bounds check makes a missing word read as 0. A value that was never sent therefore
        /// looks the same as a real zero.
        /// </summary>
        public Int16 GetAnwenderDaten(ET01_ANWENDER_PARAMETER_LIST index)
        {
            if ((int)index < AnwenderRohDaten.Count)
            {
                return AnwenderRohDaten[(int)index];
            }

            return 0;
        }

        public Int16 GetWerksParameterDaten(ET01_WERKS_ABGLEICH_LIST index)
        {
            if ((int)index < WerksAbgleichRohDaten.Count)
            {
                return WerksAbgleichRohDaten[(int)index];
            }

            return 0;
        }

        /// <summary>
        /// Reads 10 words from BEZEICHNUNG (positions 10 to 19), which gives up to 20 characters,
        /// then removes trailing spaces. If the list is shorter than 20 words, the exception is
        /// caught and an empty name is returned.
        /// </summary>
        public string GetBezeichnung()
        {
            string bezeichnung = "";

            try
            {
                for (int ix = 0; ix < 10; ix++)
                {
                    Int16 pair = (AnwenderRohDaten[(int)ParameterData.ET01_ANWENDER_PARAMETER_LIST.BEZEICHNUNG + ix]);

                    bezeichnung = bezeichnung + ((char)((pair >> 8) & 0xff));
                    bezeichnung = bezeichnung + ((char)(pair & 0xff));
                }

                bezeichnung = bezeichnung.TrimEnd(' ');
            }
            catch (Exception)
            {
                bezeichnung = "";
            }

            return bezeichnung;
        }

        /// <summary>
        /// Same scaling as the user range: raw MB_MAX divided by 10^KOMMA_POS. The unscaled word is
        /// also in GrundMessbereichsEnde_RohDaten.
        /// </summary>
        public double GetGrundMessbereichMax()
        {
            double messbereich = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MAX];
            double teiler = GetTeiler();

            messbereich = messbereich / teiler;

            return messbereich;
        }

        public double GetGrundMessbereichMin()
        {
            double messbereich = WerksAbgleichRohDaten[(int)ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MIN];
            double teiler = GetTeiler();

            messbereich = messbereich / teiler;

            return messbereich;
        }

        /// <summary>
        /// Keeps the caller's list object, so later changes by the caller are seen here, and the
        /// serial setter writes into the caller's list. Decoding runs at once. A factory list that
        /// is too short throws, and a user list decodes only after the factory block is present.
        /// </summary>
        public void SetRohdaten(ParameterData.ET01_PARAMETER_TYP typ, ref List<short> para_list)
        {
            switch (typ)
            {
                case ET01_PARAMETER_TYP.WERKSABGLEICH:

                    WerksAbgleichRohDaten = para_list;
                    WerksAbgleichRohdaten2Parameter();
                    break;
                case ET01_PARAMETER_TYP.ANWENDERPARAMETER:

                    AnwenderRohDaten = para_list;
                    AnwenderparameterRohdaten2Parameter();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the internal list object itself, so edits through it change the stored data. An
        /// unrecognized typ leaves para_list unchanged.
        /// </summary>
        public void GetRohdaten(ParameterData.ET01_PARAMETER_TYP typ, ref List<short> para_list)
        {
            switch (typ)
            {
                case ET01_PARAMETER_TYP.WERKSABGLEICH:

                    para_list = WerksAbgleichRohDaten;
                    break;
                case ET01_PARAMETER_TYP.ANWENDERPARAMETER:

                    para_list = AnwenderRohDaten;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Empties the lists in place, which also empties any list a caller passed to SetRohdaten.
        /// Decoded fields keep their old values. After this, factory decoding and GetTeiler throw
        /// until new data is set.
        /// </summary>
        public void Clear()
        {
            WerksAbgleichRohDaten.Clear();
            AnwenderRohDaten.Clear();
        }

        /// <summary>
        /// Each value is a word position in the factory block. SN1..SN8 are 19 to 26, DAC_LED is
        /// 27, and LAST_ENTRY, 28, equals the word count.
        /// </summary>
        public enum ET01_WERKS_ABGLEICH_LIST
        {
            ADC_0,
            ADC_25,
            ADC_50,
            ADC_75,
            ADC_100,
            DAC_0,
            DAC_50,
            DAC_100,
            DAC_MIN,
            DAC_MAX,
            TEMPERATUR_ADC_MIN,
            TEMPERATUR_ADC_MAX,
            KOMMA_POS,
            MB_MIN,
            MB_MAX,
            GAIN,
            EINHEIT,
            ENALBLE_PARAMETRIERUNG,
            DUMMY,
            SN1,
            SN2,
            SN3,
            SN4,
            SN5,
            SN6,
            SN7,
            SN8,
            DAC_LED,
            LAST_ENTRY,
        };

        /// <summary>
        /// BEZEICHNUNG starts a 10-word text field at 10. NULLPUNKT is set to 21 explicitly, and
        /// positions count on from there to LAST_ENTRY = 32. The switch points interleave: SP1_A
        /// 22, SP2_A 23, SP1_E 24, SP2_E 25.
        /// </summary>
        public enum ET01_ANWENDER_PARAMETER_LIST
        {
            MB_USER_MIN,
            MB_USER_MAX,
            DISPLAY,
            DAMPING_TRUEBUNG,
            DAMPING_TEMPERATUR,
            USER_OFFSET,
            I_GRENZ_MIN,
            I_GRENZ_MAX,
            I_ERROR,
            KEYLOCK,
            BEZEICHNUNG,
            NULLPUNKT=21,
            SP1_A,
            SP2_A,
            SP1_E,
            SP2_E,
            SP1_FKT,
            SP2_FKT,
            SP1_DELAY,
            SP2_DELAY,
            USER_DARK_POINT,
            NULLUNG,
            LAST_ENTRY,
        };

        private enum ET01_LIN_TAB_LIST
        {
            LIN_TAB_COUNT,
            LIN_TAB_ENTRY,
        };
    }
}
