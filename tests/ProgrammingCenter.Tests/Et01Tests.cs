/*
 * Runs ET01_Data against a simulated device started on a local address. The constructor fills the
 * device's calibration words and user words, so that each scaled property read by Init can be
 * traced to one raw word. Connect opens a fresh Sio_ET01 each time, which lets a test write
 * through one ET01_Data and read back through another. The later tests check the parameter file,
 * the raw-word packing in ParameterData, and the DiagrammData record with its save, load and scale
 * rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Pelnenix.DiagrammData;
using Pelnenix.ProgrammingCenter;
using Pelnenix.Sio;
using Xunit;
using Abgleich = Pelnenix.ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST;
using Nutzer = Pelnenix.ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST;
using Tab = Pelnenix.Sio.Sio_ET01.SIO_ET01_TAB_LIST;

public class Et01Tests : IDisposable
{
    /// <summary>
    /// The fake device's word arrays are changed in place, and the next read over the connection
    /// sees the change.
    /// </summary>
    private readonly Et01Device.Et01Device device = new Et01Device.Et01Device();
    private readonly string address;

    public Et01Tests()
    {
        short[] a = device.Abgleich;
        a[(int)Abgleich.ADC_0] = 1000;
        a[(int)Abgleich.ADC_100] = 5000;
        a[(int)Abgleich.DAC_MIN] = 400;
        a[(int)Abgleich.DAC_MAX] = 2000;
        a[(int)Abgleich.KOMMA_POS] = 1;
        a[(int)Abgleich.MB_MIN] = 0;
        a[(int)Abgleich.MB_MAX] = 2000;
        // Each word packs two characters with the first in the high byte, so the eight words run
        // from 'A','B' up to 'O','P' and read back as "ABCDEFGHIJKLMNOP".
        for (int i = 0; i < 8; i++) a[(int)Abgleich.SN1 + i] = (short)(('A' + 2 * i) << 8 | ('B' + 2 * i));
        short[] u = device.Nutzer;
        u[(int)Nutzer.MB_USER_MIN] = 15;
        u[(int)Nutzer.MB_USER_MAX] = 1800;
        u[(int)Nutzer.DAMPING_TRUEBUNG] = 35;
        u[(int)Nutzer.SP1_E] = 250;
        u[(int)Nutzer.I_GRENZ_MIN] = 400;
        // The name's first word holds "AB" and the other nine hold two spaces each, so the name
        // reads back as "AB" once the padding is trimmed.
        for (int i = 1; i < 10; i++) u[(int)Nutzer.BEZEICHNUNG + i] = 0x2020;
        u[(int)Nutzer.BEZEICHNUNG] = 0x4142;
        device.Info = "ET01 V1.0";
        // Port 0 is passed, and the address that Start returns is the one each connection uses.
        address = device.Start("127.0.0.1:0");
    }

    public void Dispose()
    {
        device.Stop();
    }

    private ET01_Data Connect()
    {
        Sio_ET01 sio = new Sio_ET01(address);
        ET01_Data data = new ET01_Data(ref sio);
        Assert.Equal(ET01_Data.ET01_ERROR_LIST.NO_ERROR, data.Init(false));
        return data;
    }

    [Fact]
    public void InitReadsDeviceInfoCalibrationAndUserData()
    {
        ET01_Data data = Connect();
        Assert.Equal("ET01 V1.0", data.DeviceInfo);
        Assert.Equal(1000u, data.GetAdc(0));
        Assert.Equal(400, data.AnalogausgangBereichMin);
        Assert.Equal(2000, data.AnalogausgangBereichMax);
        Assert.Equal(4.0, data.AusgangMin);
        // MB_MAX 2000 with KOMMA_POS 1 reads as 200.0, and the user words are divided by ten: 15
        // gives 1.5, 250 gives 25.0 and 35 gives 3.5.
        Assert.Equal(200.0, data.GrundMessbereichEnde);
        Assert.Equal(1.5, data.MessbereichsAnfang);
        Assert.Equal(25.0, data.SchaltpunktEin);
        Assert.Equal(3.5, data.DampingTruebung);
        Assert.Equal("ABCDEFGHIJKLMNOP", data.Seriennummer);
        Assert.Equal("AB", data.Bezeichnung);
    }

    [Fact]
    public void InitReportsMissingAddressAndSilentAddress()
    {
        Sio_ET01 none = new Sio_ET01("");
        // An empty address fails as INTERFACE_ERROR, and a valid address with the device stopped
        // fails as OPEN_ERROR.
        Assert.Equal(ET01_Data.ET01_ERROR_LIST.INTERFACE_ERROR, new ET01_Data(ref none).Init(false));
        device.Stop();
        Sio_ET01 silent = new Sio_ET01(address);
        Assert.Equal(ET01_Data.ET01_ERROR_LIST.OPEN_ERROR, new ET01_Data(ref silent).Init(false));
    }

    [Fact]
    public void GetUserDataReadsOnlyTheTab()
    {
        ET01_Data data = Connect();
        // Three words change on the device, but only the switch-point tab is read. SP1_E 300 gives
        // 30.0 and SP2_E 40 gives 4.0, while MessbereichsEnde keeps the 180.0 read at connect,
        // from the earlier 1800.
        device.Nutzer[(int)Nutzer.SP1_E] = 300;
        device.Nutzer[(int)Nutzer.MB_USER_MAX] = 1000;
        device.Nutzer[(int)Nutzer.SP2_E] = 40;
        ProgressBar bar = new ProgressBar();
        Assert.Equal(ET01_Data.ET01_ERROR_LIST.NO_ERROR, data.GetUserData(Tab.SIO_ET01_TAB_LIST_SCHALTPUNKTE, bar));
        Assert.Equal(30.0, data.SchaltpunktEin);
        Assert.Equal(4.0, data.Schaltpunkt2Ein);
        Assert.Equal(180.0, data.MessbereichsEnde);
        Assert.Equal(bar.Maximum, bar.Value);
    }

    [Fact]
    public void SendUserDataWritesOneTabOrAllTabs()
    {
        ET01_Data data = Connect();
        data.SchaltpunktAus = 12.3;
        data.Schaltpunkt2Ein = 7.5;
        data.Schaltpunkt2Funktion = 2;
        data.AusgangMax = 20.5;
        // Writing the switch-point tab stores 12.3 as 123 and 7.5 as 75. AusgangMax belongs to
        // another tab, so I_GRENZ_MAX stays 0.
        Assert.Equal(ET01_Data.ET01_ERROR_LIST.NO_ERROR, data.SendUserData(Tab.SIO_ET01_TAB_LIST_SCHALTPUNKTE));
        Assert.Equal(123, device.Nutzer[(int)Nutzer.SP1_A]);
        Assert.Equal(75, device.Nutzer[(int)Nutzer.SP2_E]);
        Assert.Equal(2, device.Nutzer[(int)Nutzer.SP2_FKT]);
        Assert.Equal(0, device.Nutzer[(int)Nutzer.I_GRENZ_MAX]);

        data.Bezeichnung = "Tank 7";
        data.DampingTemperatur = 2.5;
        ProgressBar bar = new ProgressBar();
        // Casting -1 to the tab type writes every tab: 20.5 becomes 2050 and 2.5 becomes 25, and
        // the progress bar ends at 18.
        Assert.Equal(ET01_Data.ET01_ERROR_LIST.NO_ERROR, data.SendUserData((Tab)(-1), bar));
        Assert.Equal(18, bar.Value);
        Assert.Equal(2050, device.Nutzer[(int)Nutzer.I_GRENZ_MAX]);
        Assert.Equal(25, device.Nutzer[(int)Nutzer.DAMPING_TEMPERATUR]);

        // A second connection reads the stored words back into the same scaled values.
        ET01_Data again = Connect();
        Assert.Equal("Tank 7", again.Bezeichnung);
        Assert.Equal(12.3, again.SchaltpunktAus);
        Assert.Equal(20.5, again.AusgangMax);
    }

    [Fact]
    public void ParameterFileRoundTripAndRejections()
    {
        ET01_Data data = Connect();
        string file = Path.GetTempFileName();
        Assert.True(data.SaveParameter(file));
        Sio_ET01 sio = new Sio_ET01("");
        // The object built on an empty address is never initialised; its values come only from the
        // file.
        ET01_Data loaded = new ET01_Data(ref sio);
        Assert.True(loaded.LoadParameter(file));
        Assert.Equal(25.0, loaded.SchaltpunktEin);
        Assert.Equal(400, loaded.AnalogausgangBereichMin);
        Assert.Equal("ABCDEFGHIJKLMNOP", loaded.GetSn());

        byte[] bytes = File.ReadAllBytes(file);
        // The first byte is overwritten, and the rejected load must keep the 25.0 loaded earlier.
        bytes[0] = 0xE9;
        File.WriteAllBytes(file, bytes);
        Assert.False(loaded.LoadParameter(file));
        Assert.Equal(25.0, loaded.SchaltpunktEin);
        File.Delete(file);
        Assert.False(loaded.LoadParameter(file));
    }

    [Fact]
    public void AdcAndOffsetConvertThroughTheCalibrationSpan()
    {
        ET01_Data data = Connect();
        // Adc2Offset and Offset2Adc undo each other with this calibration: 400 gives 20.0 and 20.0
        // gives 400.
        Assert.Equal(20.0, data.Adc2Offset(400));
        Assert.Equal(400, data.Offset2Adc(20.0));
    }

    [Fact]
    public void FormatDoubleAnwenderDatenUsesTheDivisorOfEachWord()
    {
        ET01_Data data = Connect();
        // Each word has its own divisor: 15 gives 1.5 and 35 gives 3.5, but SP1_E 250 gives 2.5
        // here although SchaltpunktEin reads it as 25.0.
        Assert.Equal(1.5, data.FormatDoubleAnwenderDaten(Nutzer.MB_USER_MIN));
        Assert.Equal(3.5, data.FormatDoubleAnwenderDaten(Nutzer.DAMPING_TRUEBUNG));
        Assert.Equal(2.5, data.FormatDoubleAnwenderDaten(Nutzer.SP1_E));
        device.Nutzer[(int)Nutzer.SP1_FKT] = 3;
        // The new SP1_FKT is read only after the tab is fetched again, and function words are not
        // scaled, so 3 gives 3.0.
        data.GetUserData(Tab.SIO_ET01_TAB_LIST_SCHALTPUNKTE);
        Assert.Equal(3.0, data.FormatDoubleAnwenderDaten(Nutzer.SP1_FKT));
    }

    [Fact]
    public void CalibrationBlockGivesBothTemperatureAdcValues()
    {
        Pelnenix.ParameterData.ParameterData para = new Pelnenix.ParameterData.ParameterData();
        List<short> words = new List<short>(new short[28]);
        words[(int)Abgleich.TEMPERATUR_ADC_MIN] = 1200;
        words[(int)Abgleich.TEMPERATUR_ADC_MAX] = 3400;
        // A block of 28 zero words with only the two temperature words set must give both back, in
        // order.
        para.SetRohdaten(Pelnenix.ParameterData.ParameterData.ET01_PARAMETER_TYP.WERKSABGLEICH, ref words);
        Assert.Equal(new uint[] { 1200, 3400 }, para.Temperatur_adc);
    }

    [Fact]
    public void SerialNumberIsPackedTwoCharactersAWordAndPadded()
    {
        Pelnenix.ParameterData.ParameterData para = new Pelnenix.ParameterData.ParameterData();
        List<short> words = new List<short>(new short[28]);
        // The list is passed by ref, and the serial-number setter writes back into that same list:
        // "SN" lands in SN1 as 0x534E.
        para.SetRohdaten(Pelnenix.ParameterData.ParameterData.ET01_PARAMETER_TYP.WERKSABGLEICH, ref words);
        para.SeriennummerRohdaten = "SN-42";
        Assert.Equal(0x534E, words[(int)Abgleich.SN1]);
        // A short serial number is padded with spaces to 16 characters.
        Assert.Equal("SN-42           ", para.SeriennummerRohdaten);
    }

    /// <summary>
    /// Adds one entry per range, each with raw values 253, 215 and 1234, and the switch states true
    /// and false.
    /// </summary>
    private static DiagrammData Record(params double[][] ranges)
    {
        DiagrammData diagramm = new DiagrammData();
        Pelnenix.ParameterData.ParameterData para = new Pelnenix.ParameterData.ParameterData();
        foreach (double[] range in ranges)
        {
            para.MessbereichsAnfang = range[0];
            para.MessbereichsEnde = range[1];
            diagramm.Add(DateTime.Now, 253, 215, 1234, true, false, ref para);
        }
        return diagramm;
    }

    [Fact]
    public void DiagramRecordSaveLoadAndRejections()
    {
        DiagrammData diagramm = Record(new double[] { 4, 20 });
        // Copying the last entry gives two equal entries, so index 1 is checked after the round
        // trip.
        diagramm.CopyLastEntry();
        Assert.Equal(2, diagramm.Count);
        string file = Path.GetTempFileName();
        Assert.True(diagramm.Save(file));

        DiagrammData loaded = new DiagrammData();
        Assert.True(loaded.Load(file));
        Assert.Equal(2, loaded.Count);
        // The raw 253 reads as 25.3 and 1234 reads as 12.34.
        Assert.Equal(25.3, loaded.GetTruebung(1));
        Assert.Equal(12.34, loaded.GetStrom(0));
        Assert.True(loaded.GetSchaltStatus1(1));

        // An empty record still saves, but loading that file fails.
        Assert.True(new DiagrammData().Save(file));
        Assert.False(loaded.Load(file));
        byte[] bytes = File.ReadAllBytes(file);
        bytes[0] = 0;
        File.WriteAllBytes(file, bytes);
        Assert.False(loaded.Load(file));
        File.Delete(file);
        Assert.False(loaded.Load(file));
        // None of the three failed loads changed the record loaded before.
        Assert.Equal(2, loaded.Count);
    }

    [Fact]
    public void RangeCurvesAndScales()
    {
        // The reversed range 20 to 4 is stored as start 4 and end 20. Across both entries the
        // start minimum of -23 gives a scale minimum of -30, and the end maximum of 150 gives a
        // scale maximum of 160.
        DiagrammData diagramm = Record(new double[] { 20, 4 }, new double[] { -23, 150 });
        Assert.Equal(4, diagramm.GetMessbereichAnfang(0));
        Assert.Equal(20, diagramm.GetMessbereichEnde(0));
        Assert.Equal(-30, diagramm.GetScaleMin(DiagrammData.CURVE_LIST.MESSBEREICH_ANFANG));
        Assert.Equal(160, diagramm.GetScaleMax(DiagrammData.CURVE_LIST.MESSBEREICH_ENDE));
        // An empty record falls back to fixed limits: 30 for the analog output maximum and -10 for
        // the turbidity minimum.
        Assert.Equal(30, new DiagrammData().GetScaleMax(DiagrammData.CURVE_LIST.ANALOG_AUSGANG));
        Assert.Equal(-10, new DiagrammData().GetScaleMin(DiagrammData.CURVE_LIST.TRUEBUNG));
    }
}
