/*
 * Drives the plug-in from the host side. Each test builds one AppPlugin and zeroes every wait
 * interval, so Wait returns at once. Run fills the form's inputs, resets the counters, starts a
 * run and polls until IsProcessing clears. Its result lists name plus phone for each lead, then
 * the insert/update/ignored counts; "Sari 1/0/0" means one lead with no phone and one insert.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Xunit;

public class PluginTests
{
    private readonly AppPlugin plugin = new AppPlugin(new Account { Id = "7", Code = "olx" }, new Form());

    private AppSession Session => plugin.FrmPlugin.Session;

    public PluginTests()
    {
        var c = Session.Cfg;
        c.IntervalListMin = c.IntervalListMax = c.IntervalNextPageMin = c.IntervalNextPageMax = c.IntervalDetailMin = c.IntervalDetailMax = 0;
    }

    private string Run(string keyword, string category = "", int limit = 10)
    {
        var form = plugin.FrmPlugin;
        form.txtKeyword.Text = keyword;
        form.txtCategory.Text = category;
        form.numLimit.Value = limit;
        plugin.ResetCount();
        plugin.Start();
        // Polls at most 200 times 50 ms, about 10 s, so a stalled run gives a wrong result instead
        // of hanging.
        for (var i = 0; i < 200 && Session.IsProcessing; i++)
            Thread.Sleep(50);
        return string.Join(",", Session.Results.Select(l => l.Name + l.Phone)) + $" {Session.JmlInsert}/{Session.JmlUpdate}/{Session.JmlIgnored}";
    }

    [Fact]
    public void HostLoadsPluginThatCollectsLeads()
    {
        Assert.Equal("Budi0812111,Sari,Agus0213333 3/1/1", Run("honda"));
        Assert.Matches("^olx.*7$", plugin.Name());
        Assert.Same(plugin.PluginForm(), plugin.FrmPlugin.Parent);
        plugin.ResetCount();
        Assert.Equal(0, Session.JmlInsert + Session.JmlUpdate + Session.JmlIgnored);
        plugin.Stop();
        Assert.True(plugin.FrmPlugin.IsDisposed);
    }

    [Fact]
    public void RunKeepsOnlyLeadsTheRulesAllow()
    {
        var c = Session.Cfg;
        c.IsSaveOnlyHasPhone = true;
        c.FilterPhoneInitial = "09,021";
        // Requiring a phone, the prefixes 09 and 021 and the URL filter together leave one insert
        // and four ignored ads.
        c.FilterUrls = "iid-3";
        Assert.Equal("Budi0812111 1/0/4", Run("Honda"));
        c.IsSaveOnlyHasPhone = false;
        c.FilterPhoneInitial = c.FilterUrls = "";
        // A limit of 1 ends the run after the first insert.
        Assert.Equal("Sari 1/0/0", Run("honda", "mobil", 1));
        Assert.Equal(" 0/0/0", Run("nothing"));
        Assert.True(Session.IsStopScroll);
    }

    [Fact]
    public void SettingEditsACopyThatOnlyOkKeeps()
    {
        var filterUrls = Session.Cfg.FilterUrls;
        plugin.PluginForm().Show();
        foreach (var ok in new[] { false, true })
        {
            // The timer ticks inside ShowDialog's message loop, edits the open dialog's Settings
            // and presses OK or Cancel. PerformClick below returns only after the dialog closes.
            using var timer = new System.Windows.Forms.Timer { Enabled = true };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                var form = Application.OpenForms.OfType<FrmOlxCoIdSetting>().Single();
                form.Settings.FilterUrls = "edited";
                (ok ? form.AcceptButton : form.CancelButton).PerformClick();
            };
            plugin.FrmPlugin.btnSetting.PerformClick();
            Assert.Equal(ok ? "edited" : filterUrls, Session.Cfg.FilterUrls);
        }
    }

    [Fact]
    public void XorDecodeUndoesXorEncode() => Assert.Equal("leads 0812", Module1.XorDecode(Module1.XorEncode("leads 0812", "key"), "key"));
}
