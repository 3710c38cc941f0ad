/*
 * A fixed-size dialog that hosts a SensorConfigPanel and lets the user open and save converted
 * parameter files. The Set*FilePath methods each build a TextLocalizer from a path and hand it to
 * the panel. ApplyLocalizedText reads from miPrint and miDil with currDil, so SetDataFilePath,
 * SetLabelFilePath and SetLanguageCode must run before it. BindSensorSource subscribes an empty
 * handler and passes the same connection to the panel. The Shown event starts the panel's timers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

public sealed class MainForm2 : System.Windows.Forms.Form
{
    private TextLocalizer miDil;
    /// <summary>
    /// Built in SetConfigFilePath and handed to the panel as Resources. This form does not read it.
    /// </summary>
    private TextLocalizer miPictures;
    /// <summary>
    /// Built in SetDataFilePath. It supplies the panel's gradient colors in ApplyLocalizedText,
    /// which throws if it is still null.
    /// </summary>
    private TextLocalizer miPrint;
    /// <summary>
    /// The connection subscribed last. Dispose, the finalizer and BindSensorSource unsubscribe from
    /// it.
    /// </summary>
    private ConnectionHost connection;
    private IContainer components;

    public delegate void SensorDataHandler(Teltelio.SensorData latest);

    private MenuStrip menu_dataView;
    private ToolStripMenuItem toolStripMenuItem1;
    private ToolStripMenuItem loadDataMenuStrip;
    public SensorConfigPanel configPanel;
    private ToolStripMenuItem saveDataMenuStrip;
    private ToolStripMenuItem exitToolStrip;
    private ToolStripSeparator toolStripSeparator1;
    private StatusStrip statusStrip1;
    public ToolStripStatusLabel statusLabel;

    private string PictureIni = string.Empty;
    private string PrintIni = string.Empty;
    private string DilIni = string.Empty;
    /// <summary>
    /// Language code passed as the third argument of every miDil lookup.
    /// </summary>
    private string currDil = string.Empty;

    public MainForm2()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Unsubscribes from the connection, as Dispose does.
    /// </summary>
    ~MainForm2()
    {
        if (connection != null)
        {
            connection.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(OnSensorDataReceived);
        }
    }

    /// <summary>
    /// The file at this path becomes the panel's Palette and the form's source of ControlPanel
    /// colors.
    /// </summary>
    public void SetDataFilePath(string picIni)
    {
        PrintIni = picIni;
        miPrint = new TextLocalizer(picIni);
        configPanel.Palette = miPrint;
    }

    public void SetConfigFilePath(string picIni)
    {
        PictureIni = picIni;
        miPictures = new TextLocalizer(picIni);
        configPanel.Resources = miPictures;
    }

    /// <summary>
    /// The localizer from this path is the panel's Translator and supplies this form's menu
    /// captions.
    /// </summary>
    public void SetLabelFilePath(string dilPath)
    {
        DilIni = dilPath;
        miDil = new TextLocalizer(dilPath);
        configPanel.Translator = miDil;
    }

    public void SetLanguageCode(string code)
    {
        currDil = code;
        configPanel.languageCode = currDil;
    }

    /// <summary>
    /// Requires SetDataFilePath and SetLabelFilePath to have run first, since miPrint and miDil are
    /// dereferenced without checks.
    /// </summary>
    public void ApplyLocalizedText()
    {
        this.configPanel.SetBackgroundColors(
                ColorHelper.ToColor(this.miPrint.GetString("FormColor", "ControlPanel", "StartColor")),
                ColorHelper.ToColor(this.miPrint.GetString("FormColor", "ControlPanel", "EndColor")));

        // The icon is loaded from a file under the application folder, so a missing file throws
        // before any text is applied.
        this.Icon = new Icon(Application.StartupPath + "\\icns\\Taldetec Solutions.ico");

        this.configPanel.ApplyLocalizedText();

        this.toolStripMenuItem1.Text = miDil.GetString("common", "toolStripMenuItem1", this.currDil);

        loadDataMenuStrip.Text = miDil.GetString("ConnectForm", "loadDataMenuStrip", currDil);
        saveDataMenuStrip.Text = miDil.GetString("ConnectForm", "saveDataMenuStrip", currDil);
        exitToolStrip.Text = miDil.GetString("ConnectForm", "exitToolStrip", currDil);
    }

    /// <summary>
    /// Binding another connection first leaves the one bound before.
    /// </summary>
    public void BindSensorSource(ConnectionHost source)
    {
        if (connection != null)
        {
            connection.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(OnSensorDataReceived);
        }
        connection = source;
        connection.onNewDataProvided += new ConnectionHost.ConnectionEventHandler(OnSensorDataReceived);
        // The panel gets the same connection and this form as its Status.
        configPanel.BindConnection(source);
        configPanel.Status = this;
    }

    /// <summary>
    /// The body is empty, so readings from the bound connection have no effect on this form.
    /// </summary>
    public void OnSensorDataReceived(Teltelio.SensorData latest)
    {
    }

    public void OnSensorDataUpdated(Teltelio.SensorData latest)
    {
    }

    #region appEvents
    private void loadDataMenuStrip_Click(object sender, EventArgs e)
    {
        OpenFileDialog dialog = new OpenFileDialog();

        dialog.DefaultExt = "*.dat";
        dialog.Filter = "(*.dat)|*.dat";
        dialog.AddExtension = true;
        dialog.RestoreDirectory = false;

        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // A read or conversion failure is shown. If Read succeeds but a later step throws,
            // conv has already been replaced while the panel still shows the old values.
            try
            {
                // Order matters: the loaded conv must be turned back into raw data before
                // ShowCurrentParams displays the parameters.
                this.configPanel.CurrentParams.conv = FileSerializer<Teltelio.SensCASSGSParams.Converted>.Read(dialog.FileName);
                this.configPanel.CurrentParams.ConvertedToRawData();
                this.configPanel.ShowCurrentParams(this.configPanel.CurrentParams);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        // Dispose runs only after a normal exit; a throw from ShowDialog would skip it.
        dialog.Dispose();
        dialog = null;
    }

    private void saveDataMenuStrip_Click(object sender, EventArgs e)
    {
        SaveFileDialog dialog = new SaveFileDialog();

        dialog.DefaultExt = "*.dat";
        dialog.Filter = "(*.dat)|*.dat";
        dialog.AddExtension = true;
        dialog.RestoreDirectory = false;

        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // The panel checks its inputs first, and that parameters have arrived; StoreConversion
            // refreshes conv from the selected mode before anything is written. A rejected check
            // writes nothing, but the user has already chosen a file name.
            if (this.configPanel.AllInputsValid() && this.configPanel.CurrentParams != null)
            {
                // StoreConversion takes the selected mode index, which is -1 if nothing is
                // selected in modeCombo.
                this.configPanel.StoreConversion(this.configPanel.modeCombo.SelectedIndex);
                FileSerializer<Teltelio.SensCASSGSParams.Converted>.Write(
                        this.configPanel.CurrentParams.conv,
                        dialog.FileName);
            }
            else
            {
                MessageBox.Show("there is no data to save :-(");
            }
        }

        dialog.Dispose();
        dialog = null;
    }

    /// <summary>
    /// Timers start only once the form is shown, so the panel's timer work never runs before the
    /// window exists. The form is shown again each time the dialog is opened.
    /// </summary>
    private void MainForm2_Shown(object sender, EventArgs e)
    {
        // Runs on every Shown event, so each showing of the form calls CreateTimers again.
        this.configPanel.CreateTimers();
    }

    private void exitToolStrip_Click(object sender, EventArgs e)
    {
        this.Close();
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        if (disposing && (connection != null))
        {
            // Removes this form's handler so the connection no longer calls a disposed form.
            connection.onNewDataProvided -= new ConnectionHost.ConnectionEventHandler(OnSensorDataReceived);
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a 294x284 fixed dialog with the menu at the top, the panel from y=24 and the status
    /// strip at y=262, and wires the menu clicks and the Shown handler.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
        this.menu_dataView = new System.Windows.Forms.MenuStrip();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        this.loadDataMenuStrip = new System.Windows.Forms.ToolStripMenuItem();
        this.saveDataMenuStrip = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.exitToolStrip = new System.Windows.Forms.ToolStripMenuItem();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.configPanel = new SensorConfigPanel();
        this.menu_dataView.SuspendLayout();
        this.statusStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // menu_dataView
        // 
        this.menu_dataView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripMenuItem1});
        this.menu_dataView.Location = new System.Drawing.Point(0, 0);
        this.menu_dataView.Name = "menu_dataView";
        this.menu_dataView.Size = new System.Drawing.Size(294, 24);
        this.menu_dataView.TabIndex = 1;
        this.menu_dataView.Text = "menu_dataView";
        // 
        // toolStripMenuItem1
        // 
        this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.loadDataMenuStrip,
        this.saveDataMenuStrip,
        this.toolStripSeparator1,
        this.exitToolStrip});
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new System.Drawing.Size(46, 20);
        this.toolStripMenuItem1.Text = "System";
        // 
        // loadDataMenuStrip
        // 
        this.loadDataMenuStrip.Name = "loadDataMenuStrip";
        this.loadDataMenuStrip.Size = new System.Drawing.Size(126, 22);
        this.loadDataMenuStrip.Text = "Open";
        this.loadDataMenuStrip.Click += new System.EventHandler(this.loadDataMenuStrip_Click);
        // 
        // saveDataMenuStrip
        // 
        this.saveDataMenuStrip.Name = "saveDataMenuStrip";
        this.saveDataMenuStrip.Size = new System.Drawing.Size(126, 22);
        this.saveDataMenuStrip.Text = "Save Coverted to Local Raw format";
        this.saveDataMenuStrip.Click += new System.EventHandler(this.saveDataMenuStrip_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(123, 6);
        // 
        // exitToolStrip
        // 
        this.exitToolStrip.Name = "exitToolStrip";
        this.exitToolStrip.Size = new System.Drawing.Size(126, 22);
        this.exitToolStrip.Text = "Exit";
        this.exitToolStrip.Click += new System.EventHandler(this.exitToolStrip_Click);
        // 
        // statusStrip1
        // 
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.statusLabel});
        this.statusStrip1.Location = new System.Drawing.Point(0, 262);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(294, 22);
        this.statusStrip1.TabIndex = 3;
        this.statusStrip1.Text = "statusStrip1";
        // 
        // statusLabel
        // 
        this.statusLabel.Name = "statuslbl";
        this.statusLabel.Size = new System.Drawing.Size(0, 17);
        // 
        // configPanel
        // 
        this.configPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("allReadData.BackgroundImage")));
        this.configPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.configPanel.Location = new System.Drawing.Point(0, 24);
        this.configPanel.Name = "allReadData";
        this.configPanel.Size = new System.Drawing.Size(294, 260);
        this.configPanel.TabIndex = 2;
        // 
        // MainForm2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(294, 284);
        this.Controls.Add(this.statusStrip1);
        this.Controls.Add(this.configPanel);
        this.Controls.Add(this.menu_dataView);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MainMenuStrip = this.menu_dataView;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ConnectForm";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "SensCASS Connect";
        this.Shown += new System.EventHandler(this.MainForm2_Shown);
        this.menu_dataView.ResumeLayout(false);
        this.menu_dataView.PerformLayout();
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
