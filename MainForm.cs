/*
 * Builds the main window with four tabs and wires each screen to the shared INI readers and to the
 * one ConnectionHost. The constructor reads Colors.ini and Texts.ini from the startup folder and
 * hands them, with the language code, to each screen. The chart screens are subscribed to the same
 * connection. The connection starts on a background thread once the window is shown. Closing the
 * window saves its location and closes the port. A tab change whose first page is the Limits page
 * is cancelled while the Limits panels report invalid values.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Main window: creates the screens, themes them from the shipped settings, binds them to the one
/// connection and starts it once the window is shown.
/// </summary>
public sealed class MainForm : System.Windows.Forms.Form
{
    public Color ChangedColor = Color.LightYellow;
    public Color NormalColor = SystemColors.Window;
    public Sonvis.SensICS1ConfDataCust Device = new Sonvis.SensICS1ConfDataCust();
    public TextBox ReferenceTemperatureBox;
    public TextBox FormfactorBox;

    /// <summary>
    /// Both INI files sit next to the executable. The connect dialog also gets ColorsIni as both
    /// its data path and its config path.
    /// </summary>
    private string ColorsIni = Path.Combine(Application.StartupPath, "Colors.ini");
    private string TextsIni = Path.Combine(Application.StartupPath, "Texts.ini");
    /// <summary>
    /// This code goes to every text lookup, and SetChartSettings also stores it in each chart's
    /// unitText.
    /// </summary>
    private string Language = "en";
    private TextLocalizer Colors;
    private TextLocalizer Texts;
    /// <summary>
    /// One instance serves all screens, and each of them subscribes to this same object.
    /// </summary>
    private ConnectionHost connection = new ConnectionHost();
    /// <summary>
    /// The dialog is created on the first Connect click and kept, so later clicks show the same
    /// instance with its state.
    /// </summary>
    private MainForm2 connectForm;

    private MenuStrip mainMenu;
    private ToolStripMenuItem fileMenu;
    private ToolStripMenuItem connectMenuItem;
    private ToolStripMenuItem aboutMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private ColoredTabControl tabs;
    private TabPage monitorPage;
    private TabPage limitsPage;
    private TabPage graphPage;
    private TabPage channelsPage;
    public SensorMonitorPanel monitorPanel;
    public ChartView chartView;
    public ConductivityPanel conductivityPanel;
    public RangePanel rangePanel;
    public ChartForm chartForm;
    public SensorChartView sensorChartView;
    private Label referenceTemperatureLabel;
    private Label formfactorLabel;
    private Button saveButton;

    public MainForm()
    {
        // Must run first, because every line that follows uses the controls it creates.
        InitializeComponent();
        Colors = new TextLocalizer(ColorsIni);
        Texts = new TextLocalizer(TextsIni);

        monitorPanel.Chart = chartView;
        monitorPanel.Localizer = Colors;
        monitorPanel.SetLanguage(TextsIni);
        monitorPanel.SetSensorName(Texts.GetString("MainForm", "SensorName", Language));
        // Passed by ref, so the panel receives the field itself and not only its current value.
        monitorPanel.BindConnection(ref connection);
        monitorPanel.ApplyTheme();

        chartView.BindSensorSource(connection);
        SetChartSettings(chartView);
        chartView.ApplyChartTheme();

        conductivityPanel.mainForm = this;
        conductivityPanel.Resources = Texts;
        rangePanel.Validator = this;
        rangePanel.Formatter = Texts;
        rangePanel.SetLanguage(Language);
        rangePanel.RefreshLabels();
        // Device is still the instance created with the field, so both boxes show its starting
        // values.
        UpdateReferenceTemperature();
        FormfactorBox.Text = Device.Conv.Formfactor.ToString();

        chartForm.BindSource(connection);
        SetChartSettings(chartForm);
        chartForm.RefreshChart();

        // ApplyChartStyle builds its background path from hidden strings, finds no picture there
        // and would only show a message, so this screen starts with its series alone.
        sensorChartView.SubscribeToSource(connection);
        SetChartSettings(sensorChartView);
        sensorChartView.ResetSeries();

        // Hooked up only after the panels are configured, because the handler calls their IsValid.
        tabs.AddTabSelecting(new TabSelectingHandler(tabs_TabSelecting));
    }

    /// <summary>
    /// Gives a chart screen the shared readers. Both settings and colorSettings point to the colour
    /// file, and unitText receives the language code.
    /// </summary>
    private void SetChartSettings(BaseForm view)
    {
        view.settings = Colors;
        view.colorSettings = Colors;
        view.textSettings = Texts;
        view.unitText = Language;
    }

    public void UpdateReferenceTemperature()
    {
        ReferenceTemperatureBox.Text = Device.Conv.ReferenceTemperature.ToString();
    }

    /// <summary>
    /// Bounds are inclusive; an empty or unparsable box fails. A failing box is marked, and with
    /// showMessage a message says the allowed range.
    /// </summary>
    public bool CheckRange(TextBox box, double min, double max, bool showMessage)
    {
        double value;
        // TryParse uses the current culture, so the decimal separator follows the system settings.
        // Both bounds are inclusive: with min 0 and max 100, "100" passes, while "100.5" and ""
        // fail.
        if (double.TryParse(box.Text, out value) && value >= min && value <= max)
        {
            return true;
        }
        // A box that passes is not recoloured here, so it stays OrangeRed until other code resets
        // its colour.
        box.BackColor = Color.OrangeRed;
        if (showMessage)
        {
            // With min 0 and max 100, the message is the RangeMessage text followed by " 0 ...
            // 100".
            ColorHelper.ShowMessage(Texts.GetString("MainForm", "RangeMessage", Language) + " " + min + " ... " + max);
        }
        return false;
    }

    /// <summary>
    /// Keeps the Limits page while its panels hold invalid values.
    /// </summary>
    private void tabs_TabSelecting(object sender, TabPagePairEventArgs e)
    {
        // The && short-circuits, so rangePanel.IsValid is not called once conductivityPanel has
        // already failed.
        if (e.FirstPage() == limitsPage && !(conductivityPanel.IsValid() && rangePanel.IsValid()))
        {
            e.Handled = true;
        }
    }

    private void saveButton_Click(object sender, EventArgs e)
    {
        // The device channel becomes a zero-based point, so channel 3 gives 2. Before any
        // measurement has arrived, point 0 is used.
        int point = connection.lastMeasurement != null ? connection.lastMeasurement.measurement.channel - 1 : 0;
        conductivityPanel.SaveValues(point);
    }

    private void connectMenuItem_Click(object sender, EventArgs e)
    {
        if (connectForm == null)
        {
            connectForm = new MainForm2();
            connectForm.SetDataFilePath(ColorsIni);
            connectForm.SetConfigFilePath(ColorsIni);
            connectForm.SetLabelFilePath(TextsIni);
            connectForm.SetLanguageCode(Language);
            connectForm.ApplyLocalizedText();
            connectForm.BindSensorSource(connection);
        }
        // Shown as a modal dialog owned by this form. A form shown with ShowDialog is not disposed
        // on close, so the kept instance can be shown again.
        connectForm.ShowDialog(this);
    }

    private void aboutMenuItem_Click(object sender, EventArgs e)
    {
        // A new About form is made on each click and disposed once its dialog closes.
        using (AboutForm about = new AboutForm(TextsIni, TextsIni))
        {
            about.ShowDialog(this);
        }
    }

    private void exitMenuItem_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
        // StartPosition is Manual, so the saved location is used exactly as stored.
        this.Location = Pelnenix.ProgrammingCenter.Properties.Settings.Default.Location;
    }

    /// <summary>
    /// The port search waits on every port, so it runs beside the window.
    /// </summary>
    private void MainForm_Shown(object sender, EventArgs e)
    {
        System.Threading.Thread starter = new System.Threading.Thread(connection.Start);
        // As a background thread, the search does not keep the process alive if the window closes
        // while it is still running.
        starter.IsBackground = true;
        starter.Start();
    }

    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Stored before the port closes, and read back in MainForm_Load at the next start.
        Pelnenix.ProgrammingCenter.Properties.Settings.Default.Location = this.Location;
        Pelnenix.ProgrammingCenter.Properties.Settings.Default.Save();
        connection.ClosePort();
    }

    /// <summary>
    /// On the monitor page, monitorPanel docks to the top and chartView, added before it, fills the
    /// space that remains.
    /// </summary>
    private void InitializeComponent()
    {
        this.mainMenu = new System.Windows.Forms.MenuStrip();
        this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.connectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.tabs = new ColoredTabControl();
        this.monitorPage = new System.Windows.Forms.TabPage();
        this.limitsPage = new System.Windows.Forms.TabPage();
        this.graphPage = new System.Windows.Forms.TabPage();
        this.channelsPage = new System.Windows.Forms.TabPage();
        this.monitorPanel = new SensorMonitorPanel();
        this.chartView = new ChartView();
        this.conductivityPanel = new ConductivityPanel();
        this.rangePanel = new RangePanel();
        this.chartForm = new ChartForm();
        this.sensorChartView = new SensorChartView();
        this.referenceTemperatureLabel = new System.Windows.Forms.Label();
        this.ReferenceTemperatureBox = new System.Windows.Forms.TextBox();
        this.formfactorLabel = new System.Windows.Forms.Label();
        this.FormfactorBox = new System.Windows.Forms.TextBox();
        this.saveButton = new System.Windows.Forms.Button();
        this.mainMenu.SuspendLayout();
        this.tabs.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainMenu
        // 
        this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.fileMenu});
        this.mainMenu.Name = "mainMenu";
        // 
        // fileMenu
        // 
        this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.connectMenuItem,
        this.aboutMenuItem,
        this.exitMenuItem});
        this.fileMenu.Name = "fileMenu";
        this.fileMenu.Text = "System";
        // 
        // connectMenuItem
        // 
        this.connectMenuItem.Name = "connectMenuItem";
        this.connectMenuItem.Text = "SensCASS Connect...";
        this.connectMenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
        // 
        // aboutMenuItem
        // 
        this.aboutMenuItem.Name = "aboutMenuItem";
        this.aboutMenuItem.Text = "About...";
        this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
        // 
        // exitMenuItem
        // 
        this.exitMenuItem.Name = "exitMenuItem";
        this.exitMenuItem.Text = "Exit";
        this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
        // 
        // tabs
        // 
        this.tabs.Controls.Add(this.monitorPage);
        this.tabs.Controls.Add(this.limitsPage);
        this.tabs.Controls.Add(this.graphPage);
        this.tabs.Controls.Add(this.channelsPage);
        this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabs.Name = "tabs";
        // 
        // monitorPage
        // 
        this.monitorPage.Controls.Add(this.chartView);
        this.monitorPage.Controls.Add(this.monitorPanel);
        this.monitorPage.Name = "monitorPage";
        this.monitorPage.Text = "Monitor";
        this.monitorPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.chartView.Dock = System.Windows.Forms.DockStyle.Fill;
        // 
        // limitsPage
        // 
        this.limitsPage.Controls.Add(this.conductivityPanel);
        this.limitsPage.Controls.Add(this.rangePanel);
        this.limitsPage.Controls.Add(this.referenceTemperatureLabel);
        this.limitsPage.Controls.Add(this.ReferenceTemperatureBox);
        this.limitsPage.Controls.Add(this.formfactorLabel);
        this.limitsPage.Controls.Add(this.FormfactorBox);
        this.limitsPage.Controls.Add(this.saveButton);
        this.limitsPage.Name = "limitsPage";
        this.limitsPage.Text = "Limits";
        this.conductivityPanel.Location = new System.Drawing.Point(6, 6);
        this.rangePanel.Location = new System.Drawing.Point(330, 6);
        this.referenceTemperatureLabel.AutoSize = true;
        this.referenceTemperatureLabel.Location = new System.Drawing.Point(9, 190);
        this.referenceTemperatureLabel.Text = "Reference temperature";
        this.ReferenceTemperatureBox.Location = new System.Drawing.Point(139, 187);
        this.ReferenceTemperatureBox.Name = "ReferenceTemperatureBox";
        this.formfactorLabel.AutoSize = true;
        this.formfactorLabel.Location = new System.Drawing.Point(9, 216);
        this.formfactorLabel.Text = "Form factor";
        this.FormfactorBox.Location = new System.Drawing.Point(139, 213);
        this.FormfactorBox.Name = "FormfactorBox";
        this.saveButton.Location = new System.Drawing.Point(139, 242);
        this.saveButton.Name = "saveButton";
        this.saveButton.Text = "Save";
        this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
        // 
        // graphPage
        // 
        this.graphPage.Controls.Add(this.chartForm);
        this.graphPage.Name = "graphPage";
        this.graphPage.Text = "Graph";
        this.chartForm.Dock = System.Windows.Forms.DockStyle.Fill;
        // 
        // channelsPage
        // 
        this.channelsPage.Controls.Add(this.sensorChartView);
        this.channelsPage.Name = "channelsPage";
        this.channelsPage.Text = "Channels";
        this.sensorChartView.Dock = System.Windows.Forms.DockStyle.Fill;
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(800, 560);
        this.Controls.Add(this.tabs);
        this.Controls.Add(this.mainMenu);
        this.MainMenuStrip = this.mainMenu;
        this.Name = "MainForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Pelnenix Programming Center";
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.Shown += new System.EventHandler(this.MainForm_Shown);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
        this.mainMenu.ResumeLayout(false);
        this.mainMenu.PerformLayout();
        this.tabs.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
