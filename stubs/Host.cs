// Stand-in for the host program (not to be had here): its contract, account and template form,
// and a menu that loads Obsalin.dll and drives it.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin;

public interface IPlugin2
{
    string Name();
    FrmTemplate PluginForm();
    void Stop();
    void ResetCount();
    Task Start();
}

public class Account
{
    public string Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}

public class FrmTemplate : Form
{
    public FrmTemplate(Account account, Form frmMenu, Form frmPlugin)
    {
        Size = frmPlugin.Size;
        frmPlugin.TopLevel = false;
        frmPlugin.Dock = DockStyle.Fill;
        Controls.Add(frmPlugin);
        frmPlugin.Show();
    }
}

public static class Host
{
    [STAThread]
    public static void Main()
    {
        var menu = new Form { Height = 80 };
        var type = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "Obsalin.dll").GetTypes().First(typeof(IPlugin2).IsAssignableFrom);
        var plugin = (IPlugin2)Activator.CreateInstance(type, new Account { Id = "1", Code = "olx" }, menu);
        menu.Text = plugin.Name();
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
        foreach (var (text, action) in new (string, Action)[] { ("Start", () => plugin.Start()), ("Reset count", plugin.ResetCount), ("Stop", plugin.Stop) })
        {
            var button = new Button { Text = text };
            button.Click += (s, e) => action();
            buttons.Controls.Add(button);
        }

        menu.Controls.Add(buttons);
        menu.Shown += (s, e) => plugin.PluginForm().Show();
        Application.Run(menu);
    }
}
