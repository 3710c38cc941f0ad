/*
 * Shows and edits one sensor's on/off capacity thresholds, on/off delays and output logic, for the
 * level or output index picked in modeCombo, then sends them back. BindConnection subscribes
 * OnSensorData to the host's answers. That handler marshals each answer to the UI thread, where a
 * parameter set replaces CurrentParams and is drawn by ShowParams, and a confirming message sets
 * newParamArrived. The shared flag manualUserAction is cleared whenever ShowParams draws and set
 * again by user actions; it gates both redrawing and the 250 ms LED polling. A send resends the
 * values every 500 ms until a confirmation arrives or five resends have gone out, so CreateTimers
 * and BindConnection must both run before the send button is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Teltelio;

/// <summary>
/// Settings panel for one capacitive sensor: it shows the on/off thresholds, delays and output
/// logic of the level or output picked in modeCombo, and checks their ranges. It then sends them
/// through Mcup or, in expert mode, hands them to applyCallback.
/// </summary>
public sealed class SensorConfigPanel : PanelBase
{

    /// <summary>
    /// Translator supplies every label and message text. Palette supplies colour names that are
    /// parsed by ColorHelper.ToColor. Both start null and must be set before ApplyLocalizedText or
    /// any message path runs. The third GetString argument differs between them: it is languageCode
    /// for Translator and a colour name for Palette.
    /// </summary>
    public TextLocalizer Translator = null;
    public TextLocalizer Palette = null;
    public TextLocalizer Resources = null;
    public string languageCode = string.Empty;

    public Color errorColor = Color.OrangeRed;
    /// <summary>
    /// Textbox-ok és ComboBox default Background Color értéke mindenhol
    /// </summary>
    public Color validColor = SystemColors.Window;
    /// <summary>
    /// Textbox-ok és ComboBox aktív Background Color értéke mindenhol
    /// </summary>
    public Color focusColor = Color.DeepSkyBlue;

    /// <summary>
    /// WritePars calls this with applyMode, the edited CurrentParams and the bound connection, and
    /// discards the returned bool.
    /// </summary>
    public delegate bool ApplyCallback(byte id, SensCASSGSParams pars, ConnectionHost host);
    public delegate void SensorDataHandler(SensorData data);
    public ApplyCallback applyCallback;
    /// <summary>
    /// Passed unchanged as the first argument of applyCallback; the panel reads it nowhere else.
    /// </summary>
    public byte applyMode;
    /// <summary>
    /// Switches both the display rules in ShowParams (which boxes are enabled, which entry list is
    /// shown) and the send path in WritePars (applyCallback instead of Mcup.WritePars).
    /// </summary>
    public bool isExpert;
    private SensCASSGSParams pars = null;
    /// <summary>
    /// Holds the last received parameter set, or null before the first one arrives. StoreConversion
    /// edits it in place, and LoadParams replaces the reference.
    /// </summary>
    public SensCASSGSParams CurrentParams;

    public MainForm2 Status;

    /// <summary>
    /// A new dialog is made by each button click. The tick handler updates and closes the one made
    /// by the latest buttonUpdate_Click.
    /// </summary>
    private ProgressDialog frmMsg;
    private System.Windows.Forms.Timer controlTimer;
    private System.Windows.Forms.Timer LedTimer;
    /// <summary>
    /// Counts controlTimer ticks since the last buttonUpdate_Click reset it to 0.
    /// </summary>
    private int timerCnt;
    /// <summary>
    /// Set only by HandleMessage and cleared only by buttonUpdate_Click, so a confirmation counts
    /// only for the send that follows the clear.
    /// </summary>
    private bool newParamArrived;
    /// <summary>
    /// Starts true. ShowParams clears it; Load, both buttons and a confirmed send set it again.
    /// </summary>
    private bool manualUserAction = true;
    private ConnectionHost Mcup;
    private IContainer components = null;
    /// <summary>
    /// The positions match modeCombo indexes: 0 and 1 are the levels. captestNames has no output
    /// entry, while capOutputNames adds the output at index 2. ApplyLocalizedText overwrites both
    /// arrays in place.
    /// </summary>
    private string[] captestNames = new string[] { "Level 1", "Level 2" };
    private string[] capOutputNames = new string[] { "Level 1", "Level 2", "Kimenet 1" };

    #region Constructor

    /// <summary>
    /// Builds the controls only. The connection and the timers come later, through BindConnection
    /// and CreateTimers.
    /// </summary>
    public SensorConfigPanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Stops the polling and detaches the answer handler when the panel is finalized; Dispose does
    /// the same.
    /// </summary>
    ~SensorConfigPanel()
    {
        if (LedTimer != null)
            LedTimer.Enabled = false;
        if (Mcup != null)
            Mcup.DelgMcuAnswer -= new ConnectionHost.ConnectionEventHandler(OnSensorData);
    }

    /// <summary>
    /// The handler is removed from any earlier host first, so rebinding neither leaves it on the
    /// old host nor adds it twice. Removing it with a new delegate instance works because delegates
    /// compare equal by target and method.
    /// </summary>
    public void BindConnection(ConnectionHost value)
    {
        if (Mcup != null)
            Mcup.DelgMcuAnswer -= new ConnectionHost.ConnectionEventHandler(OnSensorData);
        Mcup = value;
        Mcup.DelgMcuAnswer += new ConnectionHost.ConnectionEventHandler(OnSensorData);
    }

    /// <summary>
    /// Called each time the hosting form is shown; the timers are made the first time only.
    /// controlTimer starts stopped, while LedTimer starts polling at once.
    /// </summary>
    public void CreateTimers()
    {
        // LedTimer doubles as the marker that both timers exist, since both are created together
        // below.
        if (LedTimer != null)
            return;
        controlTimer = new System.Windows.Forms.Timer();
        controlTimer.Interval = 500;
        controlTimer.Tick += new EventHandler(timerCaptest_Tick);
        controlTimer.Enabled = false;


        // Ticks from this timer do nothing until the panel is visible, manualUserAction is true
        // and a connection is bound.
        LedTimer = new System.Windows.Forms.Timer();
        LedTimer.Interval = 250;
        LedTimer.Tick += new EventHandler(LedTimer_Tick);
        LedTimer.Enabled = true;
    }


    #endregion



    /// <summary>
    /// Needs Translator and Palette. Rebuilding outLogicCombo clears its selection until the next
    /// ShowParams sets it again.
    /// </summary>
    public void ApplyLocalizedText()
    {
        lowerPanel.BackColor = ColorHelper.ToColor(Palette.GetString("LowerPanel", "clrLowerPanel", "LightPink"));
        panel1.BackColor = ColorHelper.ToColor(Palette.GetString("LowerPanel", "clrLowerPanel", "LightPink"));
        panelTop.BackColor = ColorHelper.ToColor(Palette.GetString("LowerPanel", "clrLowerPanel", "LightPink"));
        focusColor = ColorHelper.ToColor(Palette.GetString("ActivateControl", "clrActivateControl", "Violet"));

        // Each level entry is the capacity-change text plus a level suffix, and the output entry
        // is that text alone. modeCombo shows the new names only after ShowParams rebuilds its
        // items from these arrays.
        captestNames[0] = Translator.GetString("NormalModeForm", "NormalModeFormStr1CapChange", languageCode) + Translator.GetString("NormalModeForm", "MenuStr38", languageCode);
        captestNames[1] = Translator.GetString("NormalModeForm", "NormalModeFormStr1CapChange", languageCode) + Translator.GetString("NormalModeForm", "MenuStr45", languageCode);
        capOutputNames[0] = Translator.GetString("NormalModeForm", "NormalModeFormStr1CapChange", languageCode) + Translator.GetString("NormalModeForm", "MenuStr38", languageCode);
        capOutputNames[1] = Translator.GetString("NormalModeForm", "NormalModeFormStr1CapChange", languageCode) + Translator.GetString("NormalModeForm", "MenuStr45", languageCode);
        capOutputNames[2] = Translator.GetString("NormalModeForm", "NormalModeFormStr1CapChange", languageCode);

        // The order of these two strings defines the outLogic index: 0 for Range0, 1 for Range1.
        string[] range = new string[] {
           Translator.GetString("NormalModeForm", "NormalModeFormStr1Range0", languageCode),
           Translator.GetString("NormalModeForm", "NormalModeFormStr1Range1", languageCode)
        };

        outLogicCombo.Items.Clear();
        outLogicCombo.Items.AddRange(range);

        lblSelectCaptest.Text = Translator.GetString("NormalModeForm", "NormalModeFormStr1CapChange", languageCode);
        lblOnCapValue.Text = Translator.GetString("NormalModeForm", "NormalModeFormStr2OnCapValue", languageCode);
        lblOffCapValue.Text = Translator.GetString("NormalModeForm", "NormalModeFormStr3OffCapValue", languageCode);
        lblOnDelay.Text = Translator.GetString("NormalModeForm", "NormalModeFormStr4OnDelay", languageCode);
        lblOffDelay.Text = Translator.GetString("NormalModeForm", "NormalModeFormStr5OffDelay", languageCode);
        lblInvertLogicOutput.Text = Translator.GetString("NormalModeForm", "NormalModeFormStr6InvertLogicOutput", languageCode);
        // button1Update, which starts the send, gets the AllWrite text; buttonWriteParam, which
        // only runs the progress dialog, gets the AllRead text.
        button1Update.Text = Translator.GetString("NormalModeForm", "NormalModeFormAllWrite", languageCode);
        buttonWriteParam.Text = Translator.GetString("NormalModeForm", "NormalModeFormAllRead", languageCode);
    }

    /// <summary>
    /// Handler for DelgMcuAnswer, attached in BindConnection. Sensor data can arrive off the UI
    /// thread, so it is marshalled with BeginInvoke. Data arriving while the panel is hidden is
    /// dropped.
    /// </summary>
    public void OnSensorData(SensorData par)
    {
        // The handle can go between the Visible check and the call while the panel closes.
        if (this.Visible)
        {
            try
            {
                // BeginInvoke returns at once, and DispatchSensorData runs later on the UI thread
                // that owns the panel.
                BeginInvoke(new SensorDataHandler(DispatchSensorData), par);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    /// <summary>
    /// Messages are checked first; a SensorData of any other type is ignored.
    /// </summary>
    public void DispatchSensorData(SensorData par)
    {
        if (par is SensorMessage)
        {
            HandleMessage((SensorMessage)par);
            return;
        }
        if (par is SensCASSGSParams)
        {
            SensCASSGSParams converse = (SensCASSGSParams)par;
            LoadParams(converse);
            return;
        }
    }

    /// <summary>
    /// Only capType 160 or 161 counts as the confirmation that the retry loop waits for.
    /// </summary>
    public void HandleMessage(SensorMessage convMsg)
    {
        if (convMsg.capType == 160 || convMsg.capType == 161)
        {
            newParamArrived = true;
        }
    }

    /// <summary>
    /// CurrentParams is always updated, but the display is refreshed only while manualUserAction is
    /// true, so a running send is not overwritten on screen.
    /// </summary>
    public void LoadParams(SensCASSGSParams param) {
        // Replacing the reference drops any edits that StoreConversion wrote into the previous
        // CurrentParams object.
        pars = param;
        CurrentParams = param;
        if (manualUserAction)
          ShowCurrentParams(param);
    }

    /// <summary>
    /// Fills the boxes for index id: 0 and 1 are the levels, 2 is the output. manualUserAction is
    /// cleared here, which stops LoadParams from redrawing and stops the LED polling until the user
    /// triggers the next action. Any exception during display is swallowed, leaving the controls
    /// partly filled.
    /// </summary>
    public void ShowParams(SensCASSGSParams pars, ushort id) {

        // With null nothing changes, and manualUserAction keeps its value.
        if (pars == null)
        {
            return;
        }
        // Cleared before the try, so redrawing stays off even when the display code throws.
        manualUserAction = false;
        try
        {
            // Sensoros 
            if (pars.license == 1)
            {
                // In expert mode this branch leaves the boxes' Enabled state as it was.
                if (!isExpert)
                {
                    onCapBox.Enabled = false;
                    offCapBox.Enabled = false;
                    onDelayBox.Enabled = false;
                    offDelayBox.Enabled = false;
                }
                // License 1 outside expert mode offers only the two level entries, so an output
                // index falls back to 0.
                if (id > 1 && !isExpert) id = 0;
                // The Text assignments below are superseded by SelectedIndex at the end of the
                // try.
                modeCombo.Items.Clear();
                if (!isExpert)
                {
                    modeCombo.Items.AddRange(captestNames);
                    modeCombo.Text = captestNames[id];
                }
                else
                {
                    modeCombo.Items.AddRange(capOutputNames);
                    modeCombo.Text = capOutputNames[2];
                }
                Status.statusLabel.Text = Translator.GetString("NormalModeForm", "NormalModeFormDevTitleSensitive", languageCode);
            }
            else if (pars.license == 2)
            {
                // With license 2 the boxes are editable only for the output entry or in expert
                // mode.
                if (id == 2 || isExpert)  // ha kimenet 1,2
                {
                    onCapBox.Enabled = true;
                    offCapBox.Enabled = true;
                    onDelayBox.Enabled = true;
                    offDelayBox.Enabled = true;
                }
                else
                {
                    onCapBox.Enabled = false;
                    offCapBox.Enabled = false;
                    onDelayBox.Enabled = false;
                    offDelayBox.Enabled = false;
                }
                // capOutputNames has three entries, so any index above 2 falls back to 0.
                if (id > 2) id = 0;
                modeCombo.Items.Clear();
                modeCombo.Items.AddRange(capOutputNames);
                modeCombo.Text = capOutputNames[2];
                Status.statusLabel.Text = Translator.GetString("NormalModeForm", "NormalModeFormDevTitlePowerful", languageCode);
            }
            // For a license other than 1 or 2, neither branch runs: the boxes keep their Enabled
            // state, the combo keeps its earlier items and id is used without clamping. Setting
            // SelectedIndex in code does not raise SelectionChangeCommitted, so ShowParams is not
            // re-entered.
            modeCombo.SelectedIndex = id;
            // outLogic holds the combo index directly: 0 for the first logic entry, 1 for the
            // second.
            outLogicCombo.SelectedIndex = pars.outLogic[id];

            // Capacities are shown without decimals and delays with one decimal, matching the
            // tenth-second resolution sent by WritePars.
            onCapBox.Text = pars.conv.onCapValue[id].ToString("f0");
            offCapBox.Text = pars.conv.offCapValue[id].ToString("f0");
            onDelayBox.Text = pars.conv.onDelay[id].ToString("f1");
            offDelayBox.Text = pars.conv.offDelay[id].ToString("f1");

            // Resets any OrangeRed left over from earlier failed checks, because the values shown
            // came from the device.
            onCapBox.BackColor = validColor;
            offCapBox.BackColor = validColor;
            onDelayBox.BackColor = validColor;
            offDelayBox.BackColor = validColor;
        }
        catch
        {

        }
    }

    /// <summary>
    /// Tényleges paraméter megjelenítés
    /// </summary>
    /// <param name="pars"></param>
    public void ShowCurrentParams(SensCASSGSParams pars) {
        // paramNr from the received set picks the displayed index, so each incoming set switches
        // the combo to that entry.
        ShowParams(pars, pars.paramNr);         
    }

    private void modeCombo_SelectionChangeCommitted(object sender, EventArgs e)
    {
        // Index -1 or anything above 2 leaves the boxes unchanged.
        if (modeCombo.SelectedIndex == 0)
            ShowParams(CurrentParams, 0);
        else if (modeCombo.SelectedIndex == 1)
            ShowParams(CurrentParams, 1);
        else if (modeCombo.SelectedIndex == 2)
            ShowParams(CurrentParams, 2);
    }

    /// <summary>
    /// Runs before SelectionChangeCommitted, so the values still in the boxes are saved under the
    /// old index before ShowParams overwrites them with the new one.
    /// </summary>
    private void modeCombo_MouseClick(object sender, MouseEventArgs e)
    {
        // StoreConversion saves only when all boxes pass, so switching entries while, for example,
        // onCapBox holds 150 drops every edit made for the old index.
        StoreConversion(modeCombo.SelectedIndex);
    }

    private void EnableNewValueInput(object sender, EventArgs e) {
        // Wired to the panel's Load event.
        manualUserAction = true;
    }

    /// <summary>
    /// Wired to buttonWriteParam. It steps the progress dialog through its three messages with short
    /// pauses, then closes it without sending anything. It also sets manualUserAction so that
    /// display refresh and polling resume.
    /// </summary>
    private void buttonWriteParam_Click(object sender, EventArgs e)
    {
        // The sleeps block the UI thread for about 700 ms in all (200 + 200 + 300). DoEvents lets
        // the dialog repaint between steps.
        string str = Translator.GetString("NormalModeForm", "MessageFormStr0", languageCode);
        manualUserAction = true;
        frmMsg = new ProgressDialog();

        frmMsg.UpdateTextMsg(str + Translator.GetString("NormalModeForm", "MenuStr59", languageCode));
        frmMsg.Show(this);
        Application.DoEvents();
        Thread.Sleep(200);
        frmMsg.UpdateTextMsg(str + Translator.GetString("NormalModeForm", "MenuStr63", languageCode), true);
        Application.DoEvents();
        Thread.Sleep(200);
        frmMsg.UpdateTextMsg(str + Translator.GetString("NormalModeForm", "MenuStr58", languageCode), true);
        Application.DoEvents();
        Thread.Sleep(300);
        frmMsg.Close();
    }

    /// <summary>
    /// Retry loop, run every 500 ms after buttonUpdate_Click. While no confirmation has come, it
    /// resends the values up to 5 times (timerCnt 1..5), about 2.5 s in all. After that it shows
    /// the communication error for 1 s and closes the dialog.
    /// </summary>
    private void timerCaptest_Tick(object sender, EventArgs e)
    {
        string str = Translator.GetString("NormalModeForm", "MessageFormStr0", languageCode);
        string msgerrkom = Translator.GetString("NormalModeForm", "MessageFormStrErrKom", languageCode);
        // The count is raised before the test. Ticks 1 to 5 resend and tick 6 ends the loop, so
        // together with the first send in buttonUpdate_Click up to six sends go out. For example,
        // a confirmation arriving after tick 2 is seen at tick 3, which closes the dialog.
        timerCnt++;
        if (!newParamArrived && timerCnt <= 5)
        {
            WritePars();
            frmMsg.UpdateTextMsg(str + Translator.GetString("NormalModeForm", "MessageFormStr4", languageCode), true);

        }
        else if (newParamArrived)
        {
            // Re-enables the button that buttonUpdate_Click disabled.
            controlTimer.Enabled = false;
            manualUserAction = true;
            frmMsg.Close();
            buttonWriteParam.Enabled = true;
        }   
        else if (timerCnt > 5)
        {
            // Enabled = false and Stop() have the same effect on this timer.
            controlTimer.Enabled = false;
            controlTimer.Stop();
            if (frmMsg != null)
            {
                frmMsg.UpdateTextMsg(msgerrkom, true);
            }
            Application.DoEvents();
            // Blocks the UI thread for about 1.1 s in all so the error text stays visible. Other
            // input waits meanwhile.
            Thread.Sleep(1000);
            frmMsg.Close();
            Thread.Sleep(100);
            Application.DoEvents();
            buttonWriteParam.Enabled = true;
        }
    }

    /// <summary>
    /// Bounds are inclusive. Empty or unparsable text (parsed with the current culture) fails, and
    /// a failing box is coloured OrangeRed. A message box appears only when msgForceClose is true,
    /// so the silent checks in AllInputsValid can run without popups.
    /// </summary>
    public bool ValidateRange(TextBox inputBox, double minValue, double maxValue, bool msgForceClose)
    {
        string text = inputBox.Text;
        try
        {
            if (text != String.Empty)
            {
                // With the 1..100 range, "0" fails and "100" passes. On success the box keeps
                // whatever colour it had, which the KeyUp handler has already set to focusColor.
                if (Convert.ToDouble(text) >= minValue && Convert.ToDouble(text) <= maxValue)
                    return true;
                else
                {
                    if (msgForceClose)
                    {
                        // Bounds are printed with f0, so the delay range appears as 0 ... 10.
                        ColorHelper.ShowMessage(Translator.GetString("NormalModeFormLog", "NormalModeFormLog2SelectIntervum", languageCode) + " " + string.Format("{0:f0}", minValue) + " ... " + string.Format("{0:f0}", maxValue) + ")");
                    }
                    inputBox.BackColor = Color.OrangeRed;
                    return false;
                }
            }
            else
            {
                if (msgForceClose)
                {
                    ColorHelper.ShowMessage(Translator.GetString("NormalModeFormLog", "NormalModeFormLog3WrongDataKombination", languageCode));
                }
                inputBox.BackColor = Color.OrangeRed;
                return false;
            }
        }
        catch
        {
            if (msgForceClose)
            {
                ColorHelper.ShowMessage(Translator.GetString("NormalModeFormLog", "NormalModeFormLog3WrongDataKombination", languageCode));
            }
            inputBox.BackColor = Color.OrangeRed;
            return false;
        }
    }

    /// <summary>
    /// The on value must exceed the off value by at least 1 after both are rounded to integers. For
    /// example, on 10 and off 9 passes, while on 9 and off 9 fails. Convert.ToInt32 rounds halves
    /// to even, so 2.5 becomes 2.
    /// </summary>
    private bool UpperLowerValueCheck(bool msgForceClose)
    {
        // These range checks show no message, so an out-of-range capacity here only returns false,
        // and any colouring comes from ValidateRange.
        if (ValidateRange(onCapBox, 1, 100, false) && ValidateRange(offCapBox, 1, 100, false))
        {
            // Convert.ToInt32 rounds before the difference is taken. For example, on 10.4 and off
            // 9.6 both become 10, the difference is 0 and the check fails, although the typed
            // values differ by 0.8.
            int cotFelsoa = Convert.ToInt32(Convert.ToDouble(onCapBox.Text));
            int cotAlsoa = Convert.ToInt32(Convert.ToDouble(offCapBox.Text));
            int cotDiffa = cotFelsoa - cotAlsoa;
            if (cotDiffa < 1)
            {
                if (msgForceClose)
                {
                    MessageBox.Show(Translator.GetString("NormalModeForm", "NormalModeFormLog5WrongUpperLowerVal", languageCode));
                }
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs on KeyUp. The box is coloured focusColor first, and a failing range check then
    /// recolours it OrangeRed with a message.
    /// </summary>
    private void ManualTextboxKeyDown(object sender, KeyEventArgs e)
    {
        // The designer attaches this handler to the four value boxes only, so the cast holds.
        TextBox box = (TextBox)sender;
        box.BackColor = focusColor;

        // Boxes are matched by Name, so a box renamed in the designer falls to default and is not
        // checked.
        switch (box.Name)
        {
            case "onCapBox":
                // Every key release shows a message while the value is out of range or empty.
                // Clearing the box to retype it therefore shows the wrong-data message at once.
                ValidateRange(box, 1, 100, true);
                break;
            case "offCapBox":
                ValidateRange(box, 1, 100, true);
                break;
            case "onDelayBox":
                ValidateRange(box, 0, 10, true);
                break;
            case "offDelayBox":
                ValidateRange(box, 0, 10, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The on/off order is checked only when leaving a capacity box, because while typing one box
    /// may be briefly inconsistent with the other.
    /// </summary>
    private void ManualTextboxLeave(object sender, EventArgs e)
    {
        TextBox box = (TextBox)sender;
        // Leaving a delay box runs no extra check.
        if (box.Name == "onCapBox" || box.Name == "offCapBox")
        {
            UpperLowerValueCheck(true);
        }
    }

    /// <summary>
    /// Wired to button1Update. It first shows the progress dialog, then makes the first send.
    /// Counter and flag are reset before WritePars, so the timer counts resends from zero and an
    /// earlier confirmation cannot end this run.
    /// </summary>
    private void buttonUpdate_Click(object sender, EventArgs e)
    {
        if (AllInputsValid())
        {
            string str = Translator.GetString("NormalModeForm", "MessageFormStr0", languageCode);
            // Stays disabled until the tick loop ends with a confirmation or a timeout.
            buttonWriteParam.Enabled = false;
            frmMsg = new ProgressDialog();

            frmMsg.UpdateTextMsg(str + Translator.GetString("NormalModeForm", "MenuStr59", languageCode));
            frmMsg.Show(this);
            Application.DoEvents();
            Thread.Sleep(200);
            frmMsg.UpdateTextMsg(str + Translator.GetString("NormalModeForm", "MenuStr63", languageCode), true);
            Application.DoEvents();
            Thread.Sleep(200);
            frmMsg.UpdateTextMsg(str + Translator.GetString("NormalModeForm", "MenuStr58", languageCode), true);
            Application.DoEvents();
            Thread.Sleep(200);

            timerCnt = 0;
            newParamArrived = false;
            WritePars();
            // controlTimer exists only after CreateTimers has run, which happens when the
            // hosting form is shown.
            controlTimer.Enabled = true;
            // Set after the first send so LED polling runs during the retry loop. The next set
            // shown through LoadParams clears it again.
            manualUserAction = true;

        }
        else
        {
            MessageBox.Show(Translator.GetString("NormalModeFormLog", "NormalModeFormLog3WrongDataKombination", languageCode));
        }
    }

    /// <summary>
    /// The order matters: the range checks run first, so UpperLowerValueCheck only converts text
    /// that is known to parse. All four boxes are checked, so all failing boxes get coloured only
    /// until the first failure stops the chain.
    /// </summary>
    public bool AllInputsValid()
    {
        // The && chain stops at the first failing box, so later boxes are neither checked nor
        // recoloured. UpperLowerValueCheck runs the capacity range checks a second time.
        return ValidateRange(onCapBox, 1, 100, false) &&
            ValidateRange(offCapBox, 1, 100, false) &&
            ValidateRange(onDelayBox, 0, 10, false) &&
            ValidateRange(offDelayBox, 0, 10, false) &&
            UpperLowerValueCheck(false);
    }


    /// <summary>
    /// Sends the panel values only when every box passes validation. Delays go out in tenths of a
    /// second, e.g. 2.5 s becomes 25 and 0.3 s becomes 3. Capacities go out as whole numbers after
    /// rounding.
    /// </summary>
    private void WritePars()
    {

        // When validation fails nothing is sent, but the tick loop still counts that tick as a
        // resend.
        if (AllInputsValid())
        {
            uint id = (uint)modeCombo.SelectedIndex;
            uint cap = Convert.ToUInt32(Convert.ToDouble(onCapBox.Text));
            uint cap_in = Convert.ToUInt32(Convert.ToDouble(offCapBox.Text));
            // Convert.ToUInt32 rounds halves to even. For example, 0.25 s becomes 2.5, which is
            // sent as 2, while 0.3 s is sent as 3.
            uint delay = Convert.ToUInt32(Convert.ToDouble(onDelayBox.Text) * 10);
            uint unDelay = Convert.ToUInt32(Convert.ToDouble(offDelayBox.Text) * 10);
            // 0 or 1, the same index that StoreConversion turns into a bool.
            uint range = Convert.ToUInt32(outLogicCombo.SelectedIndex);

            // Outside expert mode the values go straight to the device for the selected index. In
            // expert mode they are written into CurrentParams and passed to applyCallback together
            // with applyMode.
            if (!isExpert)
            {
                // Argument order: on capacity, off capacity, on delay, off delay, logic index,
                // then entry index.
                Mcup.WritePars(cap, cap_in, delay, unDelay, range, id);
            }
            else
            {
                // When CurrentParams is null, StoreConversion skips and applyCallback receives
                // null.
                StoreConversion(modeCombo.SelectedIndex);
                if (applyCallback != null)
                {
                    applyCallback(applyMode, CurrentParams, Mcup);
                }
            }
        }

    }

    /// <summary>
    /// Writes into CurrentParams only when all inputs are valid, so invalid text is never stored,
    /// and only once parameters have arrived. outLogic becomes false for index 0 and true for
    /// index 1. ConvertedToRawData must follow so the raw fields match the converted ones.
    /// </summary>
    public void StoreConversion(int nr)
    {
        if (AllInputsValid() && CurrentParams != null)
        {
            CurrentParams.conv.onCapValue[nr] = Convert.ToDouble(onCapBox.Text);
            CurrentParams.conv.offCapValue[nr] = Convert.ToDouble(offCapBox.Text);
            CurrentParams.conv.onDelay[nr] = Convert.ToDouble(onDelayBox.Text);
            CurrentParams.conv.offDelay[nr] = Convert.ToDouble(offDelayBox.Text);
            // Convert.ToBoolean(int) gives false for 0 and true for any other value, including -1
            // when nothing is selected.
            CurrentParams.conv.outLogic[nr] = Convert.ToBoolean(outLogicCombo.SelectedIndex);
            
            CurrentParams.ConvertedToRawData();
        }
    }

    /// <summary>
    /// Polls the capacitance test every 250 ms, but only while the panel is visible, a user action
    /// is active and a connection is bound.
    /// </summary>
    private void LedTimer_Tick(object sender, EventArgs e)
    {
        // All three conditions must hold; manualUserAction being false pauses polling while a
        // received set is on screen.
        if (
            this.Visible
            && manualUserAction
            && Mcup != null
            )
        {
            Mcup.ReadCapTestMsg();
        }
    }

    #region Form Elemek

    #region Dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        // Without this step the host would keep calling OnSensorData on a disposed panel.
        if (disposing && (Mcup != null))
        {
            Mcup.DelgMcuAnswer -= new ConnectionHost.ConnectionEventHandler(OnSensorData);
        }
        // CreateTimers always makes both timers together, so a non-null LedTimer means
        // controlTimer exists too.
        if (disposing && (LedTimer != null))
        {
            LedTimer.Dispose();
            controlTimer.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    /// 
    private void InitializeComponent()
    {
        this.panelNormalParams = new System.Windows.Forms.TableLayoutPanel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.buttonWriteParam = new System.Windows.Forms.Button();
        this.button1Update = new System.Windows.Forms.Button();
        this.lowerPanel = new System.Windows.Forms.Panel();
        this.tableNormalMode = new System.Windows.Forms.TableLayoutPanel();
        this.lblOnCapValue = new System.Windows.Forms.Label();
        this.lblOffCapValue = new System.Windows.Forms.Label();
        this.lblOnDelay = new System.Windows.Forms.Label();
        this.lblInvertLogicOutput = new System.Windows.Forms.Label();
        this.outLogicCombo = new System.Windows.Forms.ComboBox();
        this.offDelayBox = new System.Windows.Forms.TextBox();
        this.onCapBox = new System.Windows.Forms.TextBox();
        this.offCapBox = new System.Windows.Forms.TextBox();
        this.onDelayBox = new System.Windows.Forms.TextBox();
        this.label15 = new System.Windows.Forms.Label();
        this.label16 = new System.Windows.Forms.Label();
        this.label17 = new System.Windows.Forms.Label();
        this.label18 = new System.Windows.Forms.Label();
        this.lblOffDelay = new System.Windows.Forms.Label();
        this.panelTop = new System.Windows.Forms.Panel();
        this.tableParam = new System.Windows.Forms.TableLayoutPanel();
        this.lblSelectCaptest = new System.Windows.Forms.Label();
        this.modeCombo = new System.Windows.Forms.ComboBox();
        this.panelNormalParams.SuspendLayout();
        this.panel1.SuspendLayout();
        this.lowerPanel.SuspendLayout();
        this.tableNormalMode.SuspendLayout();
        this.panelTop.SuspendLayout();
        this.tableParam.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelNormalParams
        // 
        this.panelNormalParams.BackColor = System.Drawing.Color.Transparent;
        this.panelNormalParams.ColumnCount = 5;
        this.panelNormalParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
        this.panelNormalParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
        this.panelNormalParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
        this.panelNormalParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.panelNormalParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
        this.panelNormalParams.Controls.Add(this.panel1, 1, 5);
        this.panelNormalParams.Controls.Add(this.lowerPanel, 1, 3);
        this.panelNormalParams.Controls.Add(this.panelTop, 1, 1);
        this.panelNormalParams.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelNormalParams.ForeColor = System.Drawing.Color.Transparent;
        this.panelNormalParams.Location = new System.Drawing.Point(0, 0);
        this.panelNormalParams.Name = "panelNormalParams";
        this.panelNormalParams.RowCount = 7;
        this.panelNormalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
        this.panelNormalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
        this.panelNormalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
        this.panelNormalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 139F));
        this.panelNormalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
        this.panelNormalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
        this.panelNormalParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.panelNormalParams.Size = new System.Drawing.Size(292, 238);
        this.panelNormalParams.TabIndex = 1;
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.SystemColors.Control;
        this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelNormalParams.SetColumnSpan(this.panel1, 3);
        this.panel1.Controls.Add(this.buttonWriteParam);
        this.panel1.Controls.Add(this.button1Update);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(6, 190);
        this.panel1.Margin = new System.Windows.Forms.Padding(0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(280, 38);
        this.panel1.TabIndex = 7;
        // 
        // buttonWriteParam
        // 
        this.buttonWriteParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonWriteParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.buttonWriteParam.ForeColor = System.Drawing.Color.Black;
        this.buttonWriteParam.Location = new System.Drawing.Point(163, 6);
        this.buttonWriteParam.Name = "buttonWriteParam";
        this.buttonWriteParam.Size = new System.Drawing.Size(81, 25);
        this.buttonWriteParam.TabIndex = 24;
        this.buttonWriteParam.Text = "Elemis adatok olvasása";
        this.buttonWriteParam.UseVisualStyleBackColor = true;
        this.buttonWriteParam.Click += new System.EventHandler(this.buttonWriteParam_Click);
        // 
        // button1Update
        // 
        this.button1Update.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.button1Update.ForeColor = System.Drawing.Color.Black;
        this.button1Update.Location = new System.Drawing.Point(4, 6);
        this.button1Update.Name = "button1Update";
        this.button1Update.Size = new System.Drawing.Size(81, 25);
        this.button1Update.TabIndex = 23;
        this.button1Update.Text = "Elemis adatok írása";
        this.button1Update.UseVisualStyleBackColor = true;
        this.button1Update.Click += new System.EventHandler(this.buttonUpdate_Click);
        // 
        // lowerPanel
        // 
        this.lowerPanel.BackColor = System.Drawing.SystemColors.Control;
        this.lowerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelNormalParams.SetColumnSpan(this.lowerPanel, 3);
        this.lowerPanel.Controls.Add(this.tableNormalMode);
        this.lowerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lowerPanel.Location = new System.Drawing.Point(6, 45);
        this.lowerPanel.Margin = new System.Windows.Forms.Padding(0);
        this.lowerPanel.Name = "lowerPanel";
        this.lowerPanel.Size = new System.Drawing.Size(280, 139);
        this.lowerPanel.TabIndex = 6;
        // 
        // tableNormalMode
        // 
        this.tableNormalMode.ColumnCount = 3;
        this.tableNormalMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
        this.tableNormalMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
        this.tableNormalMode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableNormalMode.Controls.Add(this.lblOnCapValue, 0, 0);
        this.tableNormalMode.Controls.Add(this.lblOffCapValue, 0, 1);
        this.tableNormalMode.Controls.Add(this.lblOnDelay, 0, 2);
        this.tableNormalMode.Controls.Add(this.lblInvertLogicOutput, 0, 4);
        this.tableNormalMode.Controls.Add(this.outLogicCombo, 1, 4);
        this.tableNormalMode.Controls.Add(this.offDelayBox, 1, 3);
        this.tableNormalMode.Controls.Add(this.onCapBox, 1, 0);
        this.tableNormalMode.Controls.Add(this.offCapBox, 1, 1);
        this.tableNormalMode.Controls.Add(this.onDelayBox, 1, 2);
        this.tableNormalMode.Controls.Add(this.label15, 2, 0);
        this.tableNormalMode.Controls.Add(this.label16, 2, 1);
        this.tableNormalMode.Controls.Add(this.label17, 2, 2);
        this.tableNormalMode.Controls.Add(this.label18, 2, 3);
        this.tableNormalMode.Controls.Add(this.lblOffDelay, 0, 3);
        this.tableNormalMode.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableNormalMode.Location = new System.Drawing.Point(0, 0);
        this.tableNormalMode.Margin = new System.Windows.Forms.Padding(0);
        this.tableNormalMode.Name = "tableNormalMode";
        this.tableNormalMode.RowCount = 6;
        this.tableNormalMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        this.tableNormalMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        this.tableNormalMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        this.tableNormalMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        this.tableNormalMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        this.tableNormalMode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
        this.tableNormalMode.Size = new System.Drawing.Size(278, 137);
        this.tableNormalMode.TabIndex = 1;
        // 
        // lblOnCapValue
        // 
        this.lblOnCapValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblOnCapValue.AutoSize = true;
        this.lblOnCapValue.ForeColor = System.Drawing.Color.Black;
        this.lblOnCapValue.Location = new System.Drawing.Point(3, 6);
        this.lblOnCapValue.Name = "lblOnCapValue";
        this.lblOnCapValue.Size = new System.Drawing.Size(94, 13);
        this.lblOnCapValue.TabIndex = 8;
        this.lblOnCapValue.Text = "Kapacitás váltás";
        // 
        // lblOffCapValue
        // 
        this.lblOffCapValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblOffCapValue.AutoSize = true;
        this.lblOffCapValue.ForeColor = System.Drawing.Color.Black;
        this.lblOffCapValue.Location = new System.Drawing.Point(3, 31);
        this.lblOffCapValue.Name = "lblOffCapValue";
        this.lblOffCapValue.Size = new System.Drawing.Size(99, 13);
        this.lblOffCapValue.TabIndex = 9;
        this.lblOffCapValue.Text = "Bekapcsolt értéke";
        // 
        // lblOnDelay
        // 
        this.lblOnDelay.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblOnDelay.AutoSize = true;
        this.lblOnDelay.ForeColor = System.Drawing.Color.Black;
        this.lblOnDelay.Location = new System.Drawing.Point(3, 56);
        this.lblOnDelay.Name = "lblOnDelay";
        this.lblOnDelay.Size = new System.Drawing.Size(112, 13);
        this.lblOnDelay.TabIndex = 10;
        this.lblOnDelay.Text = "Kikapcsolt értéke";
        // 
        // lblInvertLogicOutput
        // 
        this.lblInvertLogicOutput.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblInvertLogicOutput.AutoSize = true;
        this.lblInvertLogicOutput.ForeColor = System.Drawing.Color.Black;
        this.lblInvertLogicOutput.Location = new System.Drawing.Point(3, 106);
        this.lblInvertLogicOutput.Name = "lblInvertLogicOutput";
        this.lblInvertLogicOutput.Size = new System.Drawing.Size(79, 13);
        this.lblInvertLogicOutput.TabIndex = 12;
        this.lblInvertLogicOutput.Text = "Invertáló kimenet";
        // 
        // outLogicCombo
        // 
        this.outLogicCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.outLogicCombo.FormattingEnabled = true;
        this.outLogicCombo.Items.AddRange(new object[] {
        "Alapértelmezett",
        "Kerített"});
        this.outLogicCombo.Location = new System.Drawing.Point(130, 103);
        this.outLogicCombo.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
        this.outLogicCombo.Name = "outLogicCombo";
        this.outLogicCombo.Size = new System.Drawing.Size(114, 21);
        this.outLogicCombo.TabIndex = 22;
        // 
        // offDelayBox
        // 
        this.offDelayBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.offDelayBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.offDelayBox.Location = new System.Drawing.Point(130, 78);
        this.offDelayBox.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
        this.offDelayBox.MaxLength = 6;
        this.offDelayBox.Name = "offDelayBox";
        this.offDelayBox.Size = new System.Drawing.Size(114, 20);
        this.offDelayBox.TabIndex = 21;
        this.offDelayBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ManualTextboxKeyDown);
        this.offDelayBox.Leave += new System.EventHandler(this.ManualTextboxLeave);
        // 
        // onCapBox
        // 
        this.onCapBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.onCapBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.onCapBox.Location = new System.Drawing.Point(130, 3);
        this.onCapBox.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
        this.onCapBox.MaxLength = 6;
        this.onCapBox.Name = "onCapBox";
        this.onCapBox.Size = new System.Drawing.Size(114, 20);
        this.onCapBox.TabIndex = 18;
        this.onCapBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ManualTextboxKeyDown);
        this.onCapBox.Leave += new System.EventHandler(this.ManualTextboxLeave);
        // 
        // offCapBox
        // 
        this.offCapBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.offCapBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.offCapBox.Location = new System.Drawing.Point(130, 28);
        this.offCapBox.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
        this.offCapBox.MaxLength = 6;
        this.offCapBox.Name = "offCapBox";
        this.offCapBox.Size = new System.Drawing.Size(114, 20);
        this.offCapBox.TabIndex = 19;
        this.offCapBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ManualTextboxKeyDown);
        this.offCapBox.Leave += new System.EventHandler(this.ManualTextboxLeave);
        // 
        // onDelayBox
        // 
        this.onDelayBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.onDelayBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.onDelayBox.Location = new System.Drawing.Point(130, 53);
        this.onDelayBox.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
        this.onDelayBox.MaxLength = 6;
        this.onDelayBox.Name = "onDelayBox";
        this.onDelayBox.Size = new System.Drawing.Size(114, 20);
        this.onDelayBox.TabIndex = 20;
        this.onDelayBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ManualTextboxKeyDown);
        this.onDelayBox.Leave += new System.EventHandler(this.ManualTextboxLeave);
        // 
        // label15
        // 
        this.label15.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.label15.AutoSize = true;
        this.label15.ForeColor = System.Drawing.Color.Black;
        this.label15.Location = new System.Drawing.Point(253, 6);
        this.label15.Name = "label15";
        this.label15.Size = new System.Drawing.Size(15, 13);
        this.label15.TabIndex = 21;
        this.label15.Text = "pF";
        // 
        // label16
        // 
        this.label16.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.label16.AutoSize = true;
        this.label16.ForeColor = System.Drawing.Color.Black;
        this.label16.Location = new System.Drawing.Point(253, 31);
        this.label16.Name = "label16";
        this.label16.Size = new System.Drawing.Size(15, 13);
        this.label16.TabIndex = 22;
        this.label16.Text = "pF";
        // 
        // label17
        // 
        this.label17.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.label17.AutoSize = true;
        this.label17.ForeColor = System.Drawing.Color.Black;
        this.label17.Location = new System.Drawing.Point(253, 56);
        this.label17.Name = "label17";
        this.label17.Size = new System.Drawing.Size(24, 13);
        this.label17.TabIndex = 23;
        this.label17.Text = "Sec";
        // 
        // label18
        // 
        this.label18.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.label18.AutoSize = true;
        this.label18.ForeColor = System.Drawing.Color.Black;
        this.label18.Location = new System.Drawing.Point(253, 81);
        this.label18.Name = "label18";
        this.label18.Size = new System.Drawing.Size(24, 13);
        this.label18.TabIndex = 24;
        this.label18.Text = "Sec";
        // 
        // lblOffDelay
        // 
        this.lblOffDelay.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblOffDelay.AutoSize = true;
        this.lblOffDelay.ForeColor = System.Drawing.Color.Black;
        this.lblOffDelay.Location = new System.Drawing.Point(3, 81);
        this.lblOffDelay.Name = "lblOffDelay";
        this.lblOffDelay.Size = new System.Drawing.Size(115, 13);
        this.lblOffDelay.TabIndex = 25;
        this.lblOffDelay.Text = "Mérési tartomány típusa";
        // 
        // panelTop
        // 
        this.panelTop.BackColor = System.Drawing.SystemColors.Control;
        this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelNormalParams.SetColumnSpan(this.panelTop, 3);
        this.panelTop.Controls.Add(this.tableParam);
        this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelTop.Location = new System.Drawing.Point(6, 6);
        this.panelTop.Margin = new System.Windows.Forms.Padding(0);
        this.panelTop.Name = "panelTop";
        this.panelTop.Size = new System.Drawing.Size(280, 33);
        this.panelTop.TabIndex = 8;
        // 
        // tableParam
        // 
        this.tableParam.ColumnCount = 3;
        this.tableParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
        this.tableParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
        this.tableParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableParam.Controls.Add(this.lblSelectCaptest, 0, 0);
        this.tableParam.Controls.Add(this.modeCombo, 1, 0);
        this.tableParam.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableParam.Location = new System.Drawing.Point(0, 0);
        this.tableParam.Margin = new System.Windows.Forms.Padding(0);
        this.tableParam.Name = "tableParam";
        this.tableParam.RowCount = 1;
        this.tableParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
        this.tableParam.Size = new System.Drawing.Size(278, 31);
        this.tableParam.TabIndex = 2;
        // 
        // lblSelectCaptest
        // 
        this.lblSelectCaptest.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblSelectCaptest.AutoSize = true;
        this.lblSelectCaptest.ForeColor = System.Drawing.Color.Black;
        this.lblSelectCaptest.Location = new System.Drawing.Point(5, 9);
        this.lblSelectCaptest.Margin = new System.Windows.Forms.Padding(5);
        this.lblSelectCaptest.Name = "lblSelectCaptest";
        this.lblSelectCaptest.Size = new System.Drawing.Size(77, 13);
        this.lblSelectCaptest.TabIndex = 8;
        this.lblSelectCaptest.Text = "Fa paraméterei";
        // 
        // modeCombo
        // 
        this.modeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.modeCombo.FormattingEnabled = true;
        this.modeCombo.Items.AddRange(new object[] {
        "Level 1",
        "Level 2",
        "Kimenet 1"});
        this.modeCombo.Location = new System.Drawing.Point(130, 5);
        this.modeCombo.Margin = new System.Windows.Forms.Padding(5);
        this.modeCombo.Name = "modeCombo";
        this.modeCombo.Size = new System.Drawing.Size(115, 21);
        this.modeCombo.TabIndex = 14;
        this.modeCombo.SelectionChangeCommitted += new System.EventHandler(this.modeCombo_SelectionChangeCommitted);
        this.modeCombo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.modeCombo_MouseClick);
        // 
        // SensorConfigPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelNormalParams);
        this.Name = "SensorConfigPanel";
        this.Size = new System.Drawing.Size(292, 238);
        this.Load += new System.EventHandler(this.EnableNewValueInput);
        this.panelNormalParams.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.lowerPanel.ResumeLayout(false);
        this.tableNormalMode.ResumeLayout(false);
        this.tableNormalMode.PerformLayout();
        this.panelTop.ResumeLayout(false);
        this.tableParam.ResumeLayout(false);
        this.tableParam.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion


    private TableLayoutPanel panelNormalParams;
    private Panel panel1;
    private Button buttonWriteParam;
    private Button button1Update;
    private Panel lowerPanel;
    private TableLayoutPanel tableNormalMode;
    private Label lblSelectCaptest;
    private Label lblOnCapValue;
    private Label lblOffCapValue;
    private Label lblOnDelay;
    private Label lblInvertLogicOutput;
    /// <summary>
    /// These controls are public, so the host can read or set the boxes directly, bypassing the
    /// validation that runs on key and leave events.
    /// </summary>
    public ComboBox outLogicCombo;
    public TextBox onCapBox;
    public TextBox offCapBox;
    public TextBox onDelayBox;
    public TextBox offDelayBox;
    private Label label15;
    private Label label16;
    private Label label17;
    private Label label18;
    private Panel panelTop;
    private TableLayoutPanel tableParam;
    public ComboBox modeCombo;
    private Label lblOffDelay;
    #endregion
}
