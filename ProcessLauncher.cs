/*
 * Starts an external program whose path and working directory come from a settings section, passes
 * it an argument picked by a mode, and reports whether it is still running about four seconds
 * later. IsConfigured becomes true only when the constructor reads a non-empty path. Call
 * SetArgumentMode before Launch, or the mode part of the arguments is empty.
 */
using System;
using System.Windows.Forms;

public sealed class ProcessLauncher
{
    private string executablePath;
    private string workingDirectory;
    public bool IsConfigured;
    private string argumentMode;
    public ProcessLauncher()
    {
        if (Settings.HasSection(StringTable.Get(-687489665)))
        {
            this.executablePath = Settings.ReadValue(StringTable.Get(-687489665), StringTable.Get(-687489729));
            this.workingDirectory = Settings.ReadValue(StringTable.Get(-687489665), StringTable.Get(-687489855));
            if (this.executablePath != String.Empty)
            {
                this.IsConfigured = true;
            }
        }
    }
    ~ProcessLauncher()
    {
    }
    public void SetArgumentMode(string mode)
    {
        if (mode == StringTable.Get(-687499821))
        {
            this.argumentMode = StringTable.Get(-687489837);
            return;
        }
        else
        {
            if (mode == StringTable.Get(-687489812))
            {
                this.argumentMode = StringTable.Get(-687489819);
                return;
            }
            else
            {
                // Any mode that matches neither value gets the same argument as the first match.
                this.argumentMode = StringTable.Get(-687489837);
                return;
            }
        }
    }
    public bool Launch()
    {
        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(
            this.executablePath);
        startInfo.WorkingDirectory = this.workingDirectory;
        startInfo.Arguments = StringTable.Get(-687503342) + this.argumentMode + StringTable.Get(-687489794);
        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
        System.Diagnostics.Process process = new System.Diagnostics.Process();
        process.StartInfo = startInfo;
        process.Start();
        // This waits 400 × 10 ms, about four seconds. A process that has already exited by then
        // counts as a failed launch.
        for (int i = 0; (i < 400); i += 1)
        {
            System.Threading.Thread.Sleep(10);
        }
        bool exited = process.HasExited;
        process.Dispose();
        if (exited) {
            return false;
        }
        return true;
    }
}
