using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using Teltelio;


/// <summary>
/// Prints an optional header image on the first page, then wraps the text over as many pages as the
/// printer needs.
/// </summary>
public sealed class ReportPrinter
{
    Image headerImage; //başlık resmi
    string reportText;
    int pageIndex;
    PrintDocument printDocument;
    WrappedTextPainter textPainter;

    public ReportPrinter(Image image,string text,Font font)
    {
        // The image is cloned, so the caller may dispose its own copy.
        if (image!=null)  headerImage = (Image)image.Clone();            
        reportText = text;           
        printDocument = new PrintDocument(); printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
        textPainter = new WrappedTextPainter(reportText, font);
    }
    public void ShowPrintDialog(bool option)
    {
       PrintDialog printDialog = new PrintDialog(); printDialog.Document = printDocument;
        if(printDialog.ShowDialog() == DialogResult.OK)
        {                
            PageSetupDialog pageSetupDialog = new PageSetupDialog();
            pageSetupDialog.EnableMetric = true; pageSetupDialog.Document = printDialog.Document;
            // With option set, the page setup is offered before printing, and cancelling it prints nothing.
            if (!option || pageSetupDialog.ShowDialog() == DialogResult.OK) printDocument.Print();
        }
    }
    private void OnPrintPage(object sender,PrintPageEventArgs args)
    {
        // Clipping to the margins keeps the image and text from drawing outside the printable
        // area.
        args.Graphics.Clip = new Region(args.MarginBounds);
        float left, top; RectangleF textArea;
        left = args.MarginBounds.Left; top = args.MarginBounds.Top;
        // pageIndex counts pages within one print job, so only page zero gets the header; it is
        // reset when the last page prints, so a second Print starts fresh.
        if (pageIndex++ == 0 && headerImage!=null)//header image
        {
            // Text starts 30 units below the image, measured from the top margin.
            args.Graphics.DrawImage(headerImage, left, top); top += headerImage.Height + 30;
        }
        textArea = RectangleF.FromLTRB(left, top, args.MarginBounds.Right, args.MarginBounds.Bottom);
        // DrawNextLine returns true once all text is drawn; until then each call continues where
        // the last page stopped.
        Graphics measureGraphics = args.PageSettings.PrinterSettings.CreateMeasurementGraphics();
        bool done = textPainter.DrawNextLine(args.Graphics, measureGraphics, textArea, Brushes.Black);
        measureGraphics.Dispose();
        if (done)
        {
            args.HasMorePages = false; pageIndex = 0;
            return;
        }
        args.HasMorePages = true;
    }
}


public sealed class SensorFrame : SensorData
{
    public ushort[] RawValues;
    public ushort Reading1;
    public ushort Reading2;
    public ushort Reading3;
    public ushort Reading4;
    public ushort Reading5;
    public ushort Reading6;
    public ushort Reading7;
    public ushort Reading8;
    public ushort Reading9;
    public ushort Reading10;
    public ushort Reading11;
    public ushort Reading12;
    public Calibration2 Calibration = new Calibration2();

    public sealed class Calibration2
    {
        public double[] Coefficients;
        public double Coefficient1, Coefficient2, Coefficient3, Coefficient4, Coefficient5, Coefficient6, Coefficient7, Coefficient8, Coefficient9, Coefficient10;
        public bool IsActive;
        public double ReferenceValue = 1220;
        public double Events, GraphTemperature, GraphHumidity;
        public bool Threshold;
    }
}
