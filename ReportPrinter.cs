/*
 * Prints an optional header image followed by a text over as many pages as needed. The constructor
 * wires OnPrintPage to a PrintDocument, and ShowPrintDialog starts the job once the user confirms
 * the print dialog. Each page is clipped to its margins and the area left is handed to
 * WrappedTextPainter.DrawNextLine, whose true result ends the job.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

public sealed class ReportPrinter
{
    Image headerImage; //başlık resmi
    string reportText;
    int pageIndex;
    PrintDocument printDocument;
    WrappedTextPainter textPainter;

    public ReportPrinter(Image image,string text,Font font)
    {
        // Clone gives the printer its own copy, so disposing the caller's image later does not
        // affect printing.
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
        args.Graphics.Clip = new Region(args.MarginBounds);
        float left, top; RectangleF textArea;
        left = args.MarginBounds.Left; top = args.MarginBounds.Top;
        // The post-increment tests the old count, so only page 0 gets the image, and the text then
        // starts 30 units below it.
        if (pageIndex++ == 0 && headerImage!=null)//header image
        {
            args.Graphics.DrawImage(headerImage, left, top); top += headerImage.Height + 30;
        }
        textArea = RectangleF.FromLTRB(left, top, args.MarginBounds.Right, args.MarginBounds.Bottom);
        // Line fitting is measured with the printer's graphics, which is disposed right after the
        // call.
        Graphics measureGraphics = args.PageSettings.PrinterSettings.CreateMeasurementGraphics();
        bool done = textPainter.DrawNextLine(args.Graphics, measureGraphics, textArea, Brushes.Black);
        measureGraphics.Dispose();
        if (done)
        {
            // Resetting pageIndex to 0 lets a later print job show the header image again.
            args.HasMorePages = false; pageIndex = 0;
            return;
        }
        args.HasMorePages = true;
    }
}
