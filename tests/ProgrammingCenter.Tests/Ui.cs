using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the screens from a test: pumps their messages, reads their private parts and answers
/// the modal windows they open.
/// </summary>
public static class Ui
{
    public static T Get<T>(object owner, string name)
    {
        Type type = owner.GetType();
        FieldInfo field = null;
        while (field == null && type != null)
        {
            field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            type = type.BaseType;
        }
        return (T)field.GetValue(owner);
    }

    public static void Call(object owner, string name, params object[] args)
    {
        owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
    }

    /// <summary>Processes messages until the condition holds, for at most five seconds.</summary>
    public static bool Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return done();
    }

    /// <summary>Runs the action and hands each modal window it opens to answer; returns their titles and texts.</summary>
    public static List<string> Answering(Action action, Action<Form> answer)
    {
        List<string> seen = new List<string>();
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                seen.Add(form.Text + "|" + string.Join("|", All(form).Select(c => c.Text)));
                answer(form);
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        return seen;
    }

    public static List<string> Dismissing(Action action)
    {
        return Answering(action, form => form.Close());
    }

    public static IEnumerable<Control> All(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control grandChild in All(child))
            {
                yield return grandChild;
            }
        }
    }

    /// <summary>Fills the file name into an open or save dialog and confirms it.</summary>
    public static void ChooseFile(Form dialog, string file)
    {
        All(dialog).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
        All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
    }
}

/// <summary>
/// A test with the main window shown and its connection at hand.
/// </summary>
public abstract class MainFormTest : IDisposable
{
    protected readonly MainForm main = new MainForm();
    protected readonly ConnectionHost connection;

    protected MainFormTest()
    {
        connection = Ui.Get<ConnectionHost>(main, "connection");
        main.Show();
    }

    public void Dispose()
    {
        main.Dispose();
    }

    /// <summary>Hands text to the connection, as the serial port does.</summary>
    protected void Receive(string text)
    {
        connection.Scanner.receiver(ref text);
    }

    protected void ShowPage(int index)
    {
        Ui.Get<TabControl>(main, "tabs").SelectedIndex = index;
        Application.DoEvents();
    }
}
