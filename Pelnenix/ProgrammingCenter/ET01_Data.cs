/*
 * Holds the parameters of an ET01 device in one ParameterData object, exposes them as properties,
 * and moves them between that object, the device behind the Sio_ET01 link and a binary file. Init
 * reads device info, factory calibration and user data from the device; GetUserData refreshes the
 * user block; SendUserData writes the user settings back tab by tab. Init and SendUserData pause a
 * running measurement and restart it afterwards. LoadParameter and SaveParameter store both raw
 * blocks behind a version number, and Adc2Offset and Offset2Adc convert between ADC counts and
 * measuring values using the factory calibration words.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Pelnenix.ProgrammingCenter
{
    public class ET01_Data
    {
        /// <summary>
        /// Result codes of Init, GetUserData and SendUserData; only NO_ERROR means success, and
        /// Init and SendUserData skip their remaining device steps after the first failure.
        /// </summary>
        public enum ET01_ERROR_LIST
        {
            NO_ERROR,
            INTERFACE_ERROR,                // Simulation kann nicht gestartet werden, da entweder kein \
            // Interface oder mehrere vorhanden sind 
            OPEN_ERROR,                     // Schnittstelle oder IP Adresse nicht angeschlossen/vorhanden
            /// <summary>
            /// Init also returns this when MessungStop or GetDeviceInfo fails.
            /// </summary>
            CONNECT_ERROR,                  // keine Daten von SIO erhalten
            COMMUNICATION_ERROR,            // Abgleich- oder Nutzerdaten nicht gelesen
            /// <summary>
            /// Returned by GetUserData(tab, progressBar) when the SIO read reports false.
            /// </summary>
            READ_ERROR,                     // Fehlerhafte Antwort vom SIO
            /// <summary>
            /// Returned by SendUserData when any of its sends reports false.
            /// </summary>
            WRITE_ERROR
        }

        /// <summary>
        /// Every device read and write in this class goes through this link, and its ListenMode
        /// tells whether a measurement is running that has to be paused.
        /// </summary>
        private Sio.Sio_ET01 MySio;
        /// <summary>
        /// Set by Init; when true, Init skips the stop, Init and Open steps and goes straight to
        /// reading from MySio.
        /// </summary>
        private bool Simulation;                              // Simultionsflag
        /// <summary>
        /// Single store for all values; every property below reads or writes it directly, and Init,
        /// GetUserData and LoadParameter refill it.
        /// </summary>
        private ParameterData.ParameterData MyParameter = new ParameterData.ParameterData();
        /// <summary>
        /// Written first by SaveParameter and compared by LoadParameter, which refuses a file
        /// carrying any other number.
        /// </summary>
        private int FileVersion = 1000;                       // Versionsnummer

        public string WriteFilename = "";                     // Filename to write data
        public string ReadFilename = "";                      // Filename to read data

        /// <summary>
        /// Only keeps the link; the parameter store is a new ParameterData until Init or
        /// LoadParameter fills it.
        /// </summary>
        public ET01_Data(ref Sio.Sio_ET01 mySio)
        {
            MySio = mySio;
        }

        /// <summary>
        /// Any exception while indexing, such as an index outside Adc, yields 0, so a stored 0 and
        /// a bad index look the same to the caller.
        /// </summary>
        public uint GetAdc(int index)
        {
            uint value = 0;
            try
            {
                value = MyParameter.Adc[index];
            }
            catch
            {
                value = 0;
            }
            return value;
        }

        /// <summary>
        /// Reports an index outside Adc, or any other exception, as false instead of throwing;
        /// nothing is sent to the device.
        /// </summary>
        public bool SetAdc(int index, uint value)
        {
            try
            {
                MyParameter.Adc[index] = value;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as GetAdc for the Dac array: 0 on any exception.
        /// </summary>
        public uint GetDac(int index)
        {
            uint value = 0;
            try
            {
                value = MyParameter.Dac[index];
            }
            catch
            {
                value = 0;
            }
            return value;
        }

        /// <summary>
        /// Same as SetAdc for the Dac array: false on any exception.
        /// </summary>
        public bool SetDac(int index, uint value)
        {
            try
            {
                MyParameter.Dac[index] = value;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// These pass-through properties read and write MyParameter with no range check and send
        /// nothing here; SendUserData is what transmits the description, measuring range, damping,
        /// zero window, user offset, switch points and output limits.
        /// </summary>
        public int AnalogausgangBereichMin
        {
            get { return MyParameter.DacMin; }
            set { MyParameter.DacMin = value; }
        }

        public int AnalogausgangBereichMax
        {
            get { return MyParameter.DacMax; }
            set { MyParameter.DacMax = value; }
        }


        /// <summary>
        /// Only element 0 of Temperatur_adc is exposed, cast between uint and int on each access.
        /// </summary>
        public int TemperaturADC
        {
            get
            {
                return (int)MyParameter.Temperatur_adc[0];
            }
            set
            {
                MyParameter.Temperatur_adc[0] = (uint)value;
            }
        }

        /// <summary>
        /// Number of decimals used for rounding in GrundMessbereichAnfang, GrundMessbereichEnde,
        /// Adc2Offset and Offset2Adc; Math.Round throws ArgumentOutOfRangeException for a value
        /// below 0 or above 15.
        /// </summary>
        public int KommaPos
        {
            get
            {
                return MyParameter.KommaPos;
            }
            set
            {
                MyParameter.KommaPos = value;
            }
        }

        /// <summary>
        /// Begin of gain adjustment normalized
        /// Start Gleichabgleich normiert
        /// </summary>
        public int GrundMessbereichsAnfang_RohDaten
        {
            get
            {
                return MyParameter.GrundMessbereichsAnfang_RohDaten;
            }
            set
            {
                MyParameter.GrundMessbereichsAnfang_RohDaten = value;
            }
        }

        /// <summary>
        /// End of gain adjustment normalized
        /// End Gleichabgleich normiert
        /// </summary>
        public int GrundMessbereichsEnde_RohDaten
        {
            get
            {
                return MyParameter.GrundMessbereichsEnde_RohDaten;
            }
            set
            {
                MyParameter.GrundMessbereichsEnde_RohDaten = value;
            }
        }

        /// <summary>
        /// CPU gain
        /// Verstärkung
        /// </summary>
        public int ADCGain
        {
            get
            {
                return MyParameter.Gain;
            }
            set
            {
                MyParameter.Gain = value;
            }
        }

        public int Einheit
        {
            get
            {
                return MyParameter.Einheit;
            }
            set
            {
                MyParameter.Einheit = value;
            }
        }

        public int EnableParametrierung
        {
            get
            {
                return MyParameter.EnableParametrierung;
            }
            set
            {
                MyParameter.EnableParametrierung = value;
            }
        }

        /// <summary>
        /// DAC LED
        /// DAC Testausgang (0-100%)
        /// </summary>
        public int DacLED
        {
            get
            {
                // The value is stored as uint, so the int seen here is a cast of it.
                return (int)MyParameter.DacLED;
            }
            set
            {
                MyParameter.DacLED = (uint)value;
            }
        }

        public string Seriennummer
        {
            get
            {
                return MyParameter.Seriennummer;
            }
            set
            {
                MyParameter.Seriennummer = value;
            }
        }

        /// <summary>
        /// Scales the raw start word by GetTeiler and rounds to KommaPos decimals, e.g. raw 1234,
        /// divisor 100 and KommaPos 2 give 12.34; a divisor of 0 gives infinity or NaN, since the
        /// division is in double.
        /// </summary>
        public double GrundMessbereichAnfang
        {
            get
            {
                double a = GrundMessbereichsAnfang_RohDaten;
                double b = MyParameter.GetTeiler();

                return Math.Round(a / b, MyParameter.KommaPos);
            }
        }

        /// <summary>
        /// Same scaling and rounding as GrundMessbereichAnfang, applied to the raw end word.
        /// </summary>
        public double GrundMessbereichEnde
        {
            get
            {
                double a = GrundMessbereichsEnde_RohDaten;
                double b = MyParameter.GetTeiler();

                return Math.Round(a / b, MyParameter.KommaPos);
            }
        }

        public string Bezeichnung
        {
            get
            {
                return MyParameter.Bezeichnung;
            }
            set
            {
                MyParameter.Bezeichnung = value;
            }
        }

        public double MessbereichsAnfang
        {
            get
            {
                return MyParameter.MessbereichsAnfang;
            }
            set
            {
                MyParameter.MessbereichsAnfang = value;
            }
        }

        public double MessbereichsEnde
        {
            get
            {
                return MyParameter.MessbereichsEnde;
            }
            set
            {
                MyParameter.MessbereichsEnde = value;
            }
        }

        public double DampingTemperatur
        {
            get
            {
                return MyParameter.DampingTemperatur;
            }
            set
            {
                MyParameter.DampingTemperatur = value;
            }
        }

        public double DampingTruebung
        {
            get
            {
                return MyParameter.DampingTruebung;
            }
            set
            {
                MyParameter.DampingTruebung = value;
            }
        }

        public int Nullpunktsfenster
        {
            get
            {
                return MyParameter.Nullpunktsfenster;
            }
            set
            {
                MyParameter.Nullpunktsfenster = value;
            }
        }

        public int UserOffset
        {
            get
            {
                return MyParameter.UserOffset;
            }
            set
            {
                MyParameter.UserOffset = value;
            }
        }

        public int Display
        {
            get
            {
                return MyParameter.Display;
            }
            set
            {
                MyParameter.Display = value;
            }
        }

        public int Keylock
        {
            get
            {
                return MyParameter.Keylock;
            }
            set
            {
                MyParameter.Keylock = value;
            }
        }

        public int UserDarkPoint
        {
            get
            {
                return MyParameter.UserDarkPoint;
            }
            set
            {
                MyParameter.UserDarkPoint = value;
            }
        }

        public double SchaltpunktAus
        {
            get
            {
                return MyParameter.SchaltpunktAus;
            }
            set
            {
                MyParameter.SchaltpunktAus = value;
            }
        }

        public double SchaltpunktEin
        {
            get
            {
                return MyParameter.SchaltpunktEin;
            }
            set
            {
                MyParameter.SchaltpunktEin = value;
            }
        }

        public double SchaltpunktDelay
        {
            get
            {
                return MyParameter.SchaltpunktDelay;
            }
            set
            {
                MyParameter.SchaltpunktDelay = value;
            }
        }

        public int SchaltpunktFunktion
        {
            get
            {
                return MyParameter.SchaltpunktFunktion;
            }
            set
            {
                MyParameter.SchaltpunktFunktion = value;
            }
        }

        public double Schaltpunkt2Aus
        {
            get
            {
                return MyParameter.Schaltpunkt2Aus;
            }
            set
            {
                MyParameter.Schaltpunkt2Aus = value;
            }
        }

        public double Schaltpunkt2Ein
        {
            get
            {
                return MyParameter.Schaltpunkt2Ein;
            }
            set
            {
                MyParameter.Schaltpunkt2Ein = value;
            }
        }

        public double Schaltpunkt2Delay
        {
            get
            {
                return MyParameter.Schaltpunkt2Delay;
            }
            set
            {
                MyParameter.Schaltpunkt2Delay = value;
            }
        }

        public int Schaltpunkt2Funktion
        {
            get
            {
                return MyParameter.Schaltpunkt2Funktion;
            }
            set
            {
                MyParameter.Schaltpunkt2Funktion = value;
            }
        }

        public double AusgangMin
        {
            get
            {
                return MyParameter.AusgangMin;
            }
            set
            {
                MyParameter.AusgangMin = value;
            }
        }

        public double AusgangMax
        {
            get
            {
                return MyParameter.AusgangMax;
            }
            set
            {
                MyParameter.AusgangMax = value;
            }
        }

        public double AusgangError
        {
            get
            {
                return MyParameter.AusgangError;
            }
            set
            {
                MyParameter.AusgangError = value;
            }
        }


        /// <summary>
        /// Brings the link up and loads device info, factory calibration and user data, in that
        /// order; each step runs only if all earlier ones succeeded. When a measurement is running,
        /// the measurement is stopped instead of calling Init and Open, and it is restarted at the
        /// end whatever the result.
        /// </summary>
        public ET01_ERROR_LIST Init(bool simFlag)
        {
            ET01_ERROR_LIST resultCode = ET01_ERROR_LIST.NO_ERROR;
            // Captured before anything changes, so the restart at the end matches the state on
            // entry.
            bool messungFlag = MySio.ListenMode;
            // Starts null and is passed by ref; whatever each read leaves in it is handed to
            // SetRohdaten, and the same variable is reused for the user block.
            List<short> daten = null;
            // Stays true unless MessungStop fails, so the check below can only fire on the
            // listening path.
            bool sioFlag = true;
            Simulation = simFlag;
            if (!Simulation)
            {
                if (messungFlag)
                {
                    sioFlag = MySio.MessungStop();
                }
                else
                {
                    // Simnulation nicht aktiviert
                    if (!MySio.Init(Simulation))
                    {
                        resultCode = ET01_ERROR_LIST.INTERFACE_ERROR;
                    }
                    // Open is tried only after Init succeeded; a failed Open leaves OPEN_ERROR and
                    // skips every later read.
                    if (resultCode == ET01_ERROR_LIST.NO_ERROR)
                    {
                        if (!MySio.Open())
                        {
                            resultCode = ET01_ERROR_LIST.OPEN_ERROR;
                        }
                    }
                }
            }

            // A failed MessungStop becomes CONNECT_ERROR, which blocks all reads below but not the
            // restart at the end.
            if(sioFlag==false)
            {
                resultCode=ET01_ERROR_LIST.CONNECT_ERROR;
            }

            // GetDeviceInfo
            if(resultCode==ET01_ERROR_LIST.NO_ERROR)
            {
                // The device info string is written by ref straight into MyParameter, so the
                // DeviceInfo property returns it with no further step.
                if(MySio.GetDeviceInfo(ref MyParameter.DeviceInfoString)==false)
                {
                    resultCode=ET01_ERROR_LIST.CONNECT_ERROR;
                }
            }

            // Abgleichdaten
            if (resultCode == ET01_ERROR_LIST.NO_ERROR)
            {
                // Calibration and user data are stored as raw words only; nothing in Init converts
                // them into parameter fields, unlike LoadParameter.
                if (MySio.GetAbglData(ref daten) == false)
                {
                    resultCode = ET01_ERROR_LIST.COMMUNICATION_ERROR;
                }
                else
                {
                    // Abgleichdaten in ParameterData kopieren
                    MyParameter.SetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.WERKSABGLEICH, ref daten);
                }
            }
            // Nutzerdaten
            if (resultCode == ET01_ERROR_LIST.NO_ERROR)
            {
                if (MySio.GetUserData(ref daten) == false)
                {
                    resultCode = ET01_ERROR_LIST.COMMUNICATION_ERROR;
                }
                else
                {
                    // Nutzerdaten in ParameterData kopieren
                    MyParameter.SetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.ANWENDERPARAMETER, ref daten);
                }
            }

            // Runs on success and failure alike, so a running measurement resumes even when the
            // reads failed.
            if (messungFlag)
            {
                MySio.MessungStart();
            }

            return resultCode;
        }

        /// <summary>
        /// Filled by Init through GetDeviceInfo; the setter overwrites that same string.
        /// </summary>
        public string DeviceInfo
        {
            get
            {
                return MyParameter.DeviceInfoString;
            }
            set
            {
                MyParameter.DeviceInfoString = value;
            }
        }

        /// <summary>
        /// Same read with no progress bar.
        /// </summary>
        public ET01_ERROR_LIST GetUserData(Sio.Sio_ET01.SIO_ET01_TAB_LIST tab)
        {
            return GetUserData(tab, null);
        }

        /// <summary>
        /// Seeds daten with the current raw user block before the read, so whatever the SIO call
        /// leaves in the list is written back whole; on failure the stored block stays as it was.
        /// Unlike Init and SendUserData, this does not pause a running measurement.
        /// </summary>
        public ET01_ERROR_LIST GetUserData(Sio.Sio_ET01.SIO_ET01_TAB_LIST tab, ProgressBar progressBar)
        {
            List<Int16> daten = new List<Int16>();
            MyParameter.GetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.ANWENDERPARAMETER, ref daten);

            if (MySio.GetUserData(tab, ref daten, progressBar) == false)
            {
                return ET01_ERROR_LIST.READ_ERROR;
            }
            MyParameter.SetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.ANWENDERPARAMETER, ref daten);
            return ET01_ERROR_LIST.NO_ERROR;
        }

        /// <summary>
        /// Turns a raw user word into a value by dividing by a per-parameter divisor: GetTeiler by
        /// default, 10 for the two damping values and the user offset, 100 for switch point 1 off,
        /// on and delay, 1 for plain codes such as display, zero window, key lock and functions.
        /// Example: DAMPING_TEMPERATUR raw 35 gives 3.5. Any exception, including one from
        /// GetTeiler or the lookup, returns 0.
        /// </summary>
        public double FormatDoubleAnwenderDaten(ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST index)
        {
            double teiler;
            try
            {
                teiler = MyParameter.GetTeiler();

                // The three groups share no member, so a later if only ever replaces the GetTeiler
                // default, never another group's divisor.
                if ((index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.DAMPING_TEMPERATUR)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.DAMPING_TRUEBUNG)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.USER_OFFSET))
                {
                    teiler = 10;
                }

                if ((index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_A)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_E)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_DELAY))
                {
                    // Example: a raw SP1_E of 250 gives 2.5.
                    teiler = 100;
                }

                if ((index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.DISPLAY)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.NULLPUNKT)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_FKT)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.USER_DARK_POINT)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.KEYLOCK)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP2_FKT)
                    || (index == ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST.SP1_FKT))
                {
                    teiler = 1;
                }
                // teiler is double, so the division keeps the fraction of odd raw values.
                return MyParameter.GetAnwenderDaten(index) / teiler;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Raw signed word with no scaling; FormatDoubleAnwenderDaten gives the scaled value.
        /// </summary>
        public Int16 GetAnwenderDaten(ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST index)
        {
            return MyParameter.GetAnwenderDaten(index);
        }

        /// <summary>
        /// Builds the serial number from eight factory words, two characters each with the high
        /// byte first, 16 characters in all; e.g. word 0x4142 yields "AB". Zero bytes stay in the
        /// string as '\0'. Any exception discards the partial result and returns "".
        /// </summary>
        public string GetSn()
        {
            string seriennummer = "";
            short pair;

            try
            {
                for (int i = 0; i < 8; i++)
                {
                    // Relies on the eight SN members being consecutive in the enum,
                    // starting at SN1.
                    pair = MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.SN1 + i);
                    // Masking with 0xFF after the shift drops the sign bits that >> copies in for
                    // a negative word.
                    seriennummer += (char)((pair >> 8) & 0xFF);
                    seriennummer += (char)((pair) & 0xFF);
                }
            }
            catch
            {
                seriennummer = "";
            }

            return seriennummer;
        }

        /// <summary>
        /// Same send with no progress bar.
        /// </summary>
        public ET01_ERROR_LIST SendUserData(Sio.Sio_ET01.SIO_ET01_TAB_LIST selectedTab)
        {
            return SendUserData(selectedTab, null);
        }

        /// <summary>
        /// Sends the user settings of one tab, or of all four when selectedTab is -1, in a fixed
        /// order. The first failed send clears flag and every later send is skipped, but the bar
        /// still steps on so it ends at Maximum. A running measurement is stopped first and
        /// restarted at the end even after a failure; NO_ERROR comes back only if every attempted
        /// send succeeded.
        /// </summary>
        public ET01_ERROR_LIST SendUserData(Sio.Sio_ET01.SIO_ET01_TAB_LIST selectedTab, ProgressBar progressBar)
        {
            bool flag = true;
            // Stored before the stop, so the restart at the end still knows a measurement was
            // running.
            bool messungFlag = MySio.ListenMode;                        // Messung am SIO aktiv?
            int count = 0;
            if (MySio.ListenMode)
            {
                // Stoppe die Datenausgabe vom SIO
                MySio.MessungStop();
            }

            // count must equal the number of progress steps below: 1 + 6 + 8 + 3 = 18 when all
            // tabs are sent. ProgressBar.Value throws when set above Maximum.
            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_HAUPT))
            {
                count += 1;
            }
            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_EINSTELLUNGEN))
            {
                count += 6;
            }
            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_SCHALTPUNKTE))
            {
                count += 8;
            }
            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_AUSGANG))
            {
                count += 3;
            }
            // With a null progressBar every step below leaves the bar alone.
            if (progressBar != null)
            {
                progressBar.Minimum = 0;
                progressBar.Maximum = count;
                progressBar.Value = 0;
                progressBar.Update();
            }

            int anwenderOffset = 0;

            //
            // Hauptmenü
            //

            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_HAUPT))
            {
                // Haupt sends the description without checking flag, which is still true here; the
                // bar steps before each send in Haupt and Einstellungen, after it in Schaltpunkte
                // and Ausgang.
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                flag = MySio.SendBezeichnung(MyParameter.Bezeichnung);
            }
            // Read on every call whatever the tab; this factory KOMMA_POS word is what the range
            // and switch point sends receive as their second argument.
            anwenderOffset = MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.KOMMA_POS);
            //
            // Einstellungen
            //
            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_EINSTELLUNGEN))
            {
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendMessbereichsAnfang(MyParameter.MessbereichsAnfang, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendMessbereichsEnde(MyParameter.MessbereichsEnde, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    // The damping values go with a fixed second argument of 1 instead of
                    // anwenderOffset.
                    flag = MySio.SendDampingTruebung(MyParameter.DampingTruebung, 1);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendDampingTemperatur(MyParameter.DampingTemperatur, 1);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    // Zero window and user offset are sent with no second argument.
                    flag = MySio.SendNullpunktsfenster(MyParameter.Nullpunktsfenster);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendUserOffset(MyParameter.UserOffset);
                }
            }

            //
            // Schaltpunkte
            //
            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_SCHALTPUNKTE))
            {
                if (flag)
                {
                    flag = MySio.SendSchaltpunktAUS(MyParameter.SchaltpunktAus, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendSchaltpunktEIN(MyParameter.SchaltpunktEin, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendSchaltpunktDelay(MyParameter.SchaltpunktDelay, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendSchaltpunktFunktion(MyParameter.SchaltpunktFunktion);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendSchaltpunkt2AUS(MyParameter.Schaltpunkt2Aus, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendSchaltpunkt2EIN(MyParameter.Schaltpunkt2Ein, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendSchaltpunkt2Delay(MyParameter.Schaltpunkt2Delay, anwenderOffset);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendSchaltpunkt2Funktion(MyParameter.Schaltpunkt2Funktion);
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
            }
            //
            // Ausgang
            //
            if (((int)selectedTab == -1) || (selectedTab == Sio.Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_AUSGANG))
            {
                if (flag)
                {
                    flag = MySio.SendIGrenzMin(MyParameter.AusgangMin, 2);          // Fix auf 2 gesetzt
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendIGrenzMax(MyParameter.AusgangMax, 2);          // Fix auf 2 gesetzt
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                if (flag)
                {
                    flag = MySio.SendIError(MyParameter.AusgangError, 2);           // Fix auf 2 gesetzt
                }
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                    progressBar.Update();
                }
            }

            // Uses the state captured on entry rather than ListenMode, which MessungStop may have
            // changed.
            if (messungFlag)
            {
                // Starte die Datenausgabe vom SIO
                MySio.MessungStart();
            }

            if (flag)
            {
                return ET01_ERROR_LIST.NO_ERROR;
            }
            return ET01_ERROR_LIST.WRITE_ERROR;
        }

        /// <summary>
        /// Delegated to MyParameter unchanged, as are the two range getters below; those get no
        /// KommaPos rounding here, unlike GrundMessbereichAnfang and GrundMessbereichEnde.
        /// </summary>
        public string GetBezeichnung()
        {
            return MyParameter.GetBezeichnung();
        }

        public double GetGrundMessbereichMax()
        {
            return MyParameter.GetGrundMessbereichMax();
        }

        public double GetGrundMessbereichMin()
        {
            return MyParameter.GetGrundMessbereichMin();
        }

        /// <summary>
        /// File layout: Int32 version, 28 factory words, then 32 user words, read little-endian by
        /// BinaryReader, 124 bytes in all with no length fields. Returns false for a missing file,
        /// another version or any read error; bytes after the user block are ignored.
        /// </summary>
        public bool LoadParameter(string fname)
        {
            if (!File.Exists(fname))
            {
                return false;
            }

            try
            {
                // File.OpenRead throws if the file is gone after the Exists check. The catch turns
                // that into false.
                using (BinaryReader sr = new BinaryReader(File.OpenRead(fname)))
                {
                    int version = sr.ReadInt32();
                    // Checked before Clear, so a wrong version leaves the current parameters
                    // untouched.
                    if (version != FileVersion)
                    {
                        sr.Close();
                        return false;
                    }

                    // From here on a failure, such as a file shorter than 124 bytes ending in
                    // EndOfStreamException, returns false with the store already cleared and
                    // possibly with the factory block set.
                    MyParameter.Clear();

                    short item;
                    List<short> abgleich = new List<short>();
                    abgleich.Clear();
                    for (int i = 0; i < 28; i++)
                    {
                        item = sr.ReadInt16();
                        abgleich.Add(item);
                    }
                    MyParameter.SetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.WERKSABGLEICH, ref abgleich);

                    List<short> nutzer = new List<short>();
                    nutzer.Clear();
                    for (int i = 0; i < 32; i++)
                    {
                        item = sr.ReadInt16();
                        nutzer.Add(item);
                    }
                    MyParameter.SetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.ANWENDERPARAMETER, ref nutzer);

                    // Both raw blocks are stored before either is converted into parameter fields,
                    // factory block first.
                    MyParameter.Rohdaten2Parameter(ParameterData.ParameterData.ET01_PARAMETER_TYP.WERKSABGLEICH);
                    MyParameter.Rohdaten2Parameter(ParameterData.ParameterData.ET01_PARAMETER_TYP.ANWENDERPARAMETER);

                    sr.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the layout LoadParameter reads; FileMode.Create replaces an existing file. There
        /// is no catch, so I/O errors and a raw block shorter than 28 or 32 words
        /// (ArgumentOutOfRangeException from the list indexer) reach the caller; words past those
        /// counts are not saved. Otherwise it returns true.
        /// </summary>
        public bool SaveParameter(string fname)
        {
            using (BinaryWriter sr = new BinaryWriter(File.Open(fname, FileMode.Create)))
            {
                sr.Write(FileVersion);
                List<short> abgleich = new List<short>();
                abgleich.Clear();
                MyParameter.GetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.WERKSABGLEICH, ref abgleich);
                for (int i = 0; i < 28; i++)
                {
                    sr.Write(abgleich[i]);
                }

                List<short> nutzer = new List<short>();
                nutzer.Clear();
                MyParameter.GetRohdaten(ParameterData.ParameterData.ET01_PARAMETER_TYP.ANWENDERPARAMETER, ref nutzer);
                for (int i = 0; i < 32; i++)
                {
                    sr.Write(nutzer[i]);
                }

                sr.Close();
            }
            return true;
        }

        /// <summary>
        /// Converts an ADC count span into a measuring value span: adc times (MB_MAX −
        /// MB_MIN)/(ADC_100 − ADC_0), divided by GetTeiler and rounded to KommaPos; ADC_0 itself is
        /// not subtracted. Example: ADC_0 1000, ADC_100 11000, MB_MIN 0, MB_MAX 2000, divisor 100,
        /// KommaPos 2: adc 500 gives 500/10000*2000 = 100, then 1.00.
        /// </summary>
        public double Adc2Offset(int adc)
        {
            double offset;
            // The ADC words are read as unsigned, so a stored -1 counts as 65535, while the MB
            // words stay signed; equal ADC_0 and ADC_100 give infinity or NaN rather than an
            // exception.
            double adc0 = (UInt16)MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.ADC_0);
            double adc100 = (UInt16)MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.ADC_100);
            double mw0 = MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MIN);
            double mw100 = MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MAX);
            offset = adc / (adc100 - adc0) * (mw100 - mw0);
            offset /= MyParameter.GetTeiler();
            offset = Math.Round(offset, MyParameter.KommaPos);
            return offset;
        }

        /// <summary>
        /// Inverse of Adc2Offset: with the numbers there, 1.00 is rounded to 2 decimals, times 100
        /// gives 100, times 10000/2000 gives 500 counts. Rounding mw first makes the input match
        /// what Adc2Offset would show; the final Math.Round rounds halves to even, so 2.5 counts
        /// becomes 2.
        /// </summary>
        public int Offset2Adc(double mw)
        {
            double adc;

            double adc0 = (UInt16)MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.ADC_0);
            double adc100 = (UInt16)MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.ADC_100);
            double mw0 = MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MIN);
            double mw100 = MyParameter.GetWerksParameterDaten(ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.MB_MAX);
            mw = Math.Round(mw, MyParameter.KommaPos);
            mw *= MyParameter.GetTeiler();
            adc = mw / (mw100 - mw0) * (adc100 - adc0);
            adc = Math.Round(adc, 0);
            return (int)adc;
        }
        /// <summary>
        /// Init stores raw words without converting them, while LoadParameter converts both blocks
        /// itself; this runs only the factory conversion in MyParameter.
        /// </summary>
        public void WerksAbgleichRohdaten2Parameter()
        {
            MyParameter.WerksAbgleichRohdaten2Parameter();
        }
    }
}
