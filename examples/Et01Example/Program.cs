/*
 * Walks an ET01 through one session and prints each result, exiting with 1 unless Init returns
 * NO_ERROR. It raises the switch-on point on the device, saves the parameters and reloads them,
 * checks the ADC-offset conversion, and writes and reloads a diagram file of three samples in the
 * temp folder.
 */
using System;
using System.Configuration;
using System.IO;
using Pelnenix.DiagrammData;
using Pelnenix.ProgrammingCenter;
using Pelnenix.Sio;

// Reads an ET01 through its SIO link, changes one value, and shows the parameter and diagram files.
public static class Program
{
    public static int Main()
    {
        Sio_ET01 sio = new Sio_ET01(ConfigurationManager.AppSettings["Et01Address"]);
        ET01_Data data = new ET01_Data(ref sio);
        ET01_Data.ET01_ERROR_LIST result = data.Init(false);
        Console.WriteLine("Init: " + result);
        if (result != ET01_Data.ET01_ERROR_LIST.NO_ERROR)
        {
            return 1;
        }
        Console.WriteLine("Device: " + data.DeviceInfo + ", serial " + data.Seriennummer + ", label '" + data.Bezeichnung + "'");
        Console.WriteLine("Range: " + data.MessbereichsAnfang + " .. " + data.MessbereichsEnde + " (base " + data.GrundMessbereichAnfang + " .. " + data.GrundMessbereichEnde + ")");

        Console.WriteLine("Read switch points: " + data.GetUserData(Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_SCHALTPUNKTE) + ", on " + data.SchaltpunktEin + ", off " + data.SchaltpunktAus);
        // The raised value reaches the device only through SendUserData, and the read after the
        // send lets the next line print the device's value.
        data.SchaltpunktEin = data.SchaltpunktEin + 1;
        Console.WriteLine("Send switch points: " + data.SendUserData(Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_SCHALTPUNKTE));
        data.GetUserData(Sio_ET01.SIO_ET01_TAB_LIST.SIO_ET01_TAB_LIST_SCHALTPUNKTE);
        Console.WriteLine("Device now has switch point on " + data.SchaltpunktEin);

        string paramFile = Path.Combine(Path.GetTempPath(), "et01_example.par");
        data.SaveParameter(paramFile);
        // This instance is built without an address, so the switch point printed for it comes from
        // the loaded file rather than from the device.
        Sio_ET01 offline = new Sio_ET01(null);
        ET01_Data reloaded = new ET01_Data(ref offline);
        Console.WriteLine("Parameter file reloaded: " + reloaded.LoadParameter(paramFile) + ", switch point on " + reloaded.SchaltpunktEin);

        // If the two conversions invert each other, the second printed value is 400 again.
        Console.WriteLine("Adc2Offset(400) = " + data.Adc2Offset(400) + ", Offset2Adc(that) = " + data.Offset2Adc(data.Adc2Offset(400)));

        Pelnenix.ParameterData.ParameterData para = new Pelnenix.ParameterData.ParameterData();
        para.MessbereichsAnfang = data.MessbereichsAnfang;
        para.MessbereichsEnde = data.MessbereichsEnde;
        para.SchaltpunktEin = data.SchaltpunktEin;
        para.SchaltpunktAus = data.SchaltpunktAus;
        DiagrammData diagramm = new DiagrammData();
        // i takes 0, 1 and 2, giving values 250 to 252 and 1200 to 1202, and the flag after them
        // is false only for the first sample.
        for (short i = 0; i < 3; i++)
        {
            diagramm.Add(DateTime.Now, (short)(250 + i), 215, (short)(1200 + i), i > 0, false, ref para);
        }
        diagramm.CopyLastEntry();
        string diagrammFile = Path.Combine(Path.GetTempPath(), "et01_example.dia");
        diagramm.Save(diagrammFile);
        DiagrammData loaded = new DiagrammData();
        Console.WriteLine("Diagram file reloaded: " + loaded.Load(diagrammFile) + ", " + loaded.Count + " samples");
        foreach (DiagrammData.CURVE_LIST curve in Enum.GetValues(typeof(DiagrammData.CURVE_LIST)))
        {
            if (curve != DiagrammData.CURVE_LIST.LAST_ENTRY)
            {
                Console.WriteLine("  " + curve + ": " + loaded.GetScaleMin(curve) + " .. " + loaded.GetScaleMax(curve));
            }
        }
        // Only a failed Init gives a nonzero exit, and the results after it are printed but never
        // checked.
        return 0;
    }
}
