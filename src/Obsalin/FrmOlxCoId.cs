// The plug-in's main form; Start collects leads from the olx.co.id API.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Obsalin;

public partial class FrmOlxCoId : Form
{
    /// <summary>
    /// Run state shared by the UI thread and the background collector: inputs, counters, seen ids,
    /// results and logs.
    /// </summary>
    public readonly AppSession Session;

    private readonly Random random = new();

    public FrmOlxCoId(Account account, Form frmMenu)
    {
        InitializeComponent();
        Session = new AppSession(account.Code, account.Name, new AppSettings());
    }

    /// <summary>
    /// Only inserts grow Results, so updates never bring a run closer to its limit. A limit of 0
    /// ends the run before the first page.
    /// </summary>
    private bool Running => !IsDisposed && Session.Results.Count < Session.TargetLimit;

    public void Start()
    {
        // A second Start during an active run does nothing. The control values are copied here, on
        // the UI thread, before the background task reads them.
        if (Session.IsProcessing)
            return;
        Session.SearchKeyword = txtKeyword.Text;
        Session.Category = txtCategory.Text;
        Session.TargetLimit = (int)numLimit.Value;
        Session.SetData(new(), new());
        Session.ListIds.Clear();
        Session.Page = 1;
        Session.IsStopScroll = false;
        Session.IsProcessing = true;
        // Not awaited: Collect catches its own exceptions and clears IsProcessing when it ends.
        Task.Run(Collect);
    }

    public void ResetCount()
    {
        Session.JmlInsert = Session.JmlUpdate = Session.JmlIgnored = 0;
        ShowData();
    }

    private async Task Collect()
    {
        var cfg = Session.Cfg;
        try
        {
            using var client = new RestClient(cfg.BaseUrl);
            // A list wait comes before page 1, and each later page waits the next-page interval
            // instead.
            await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
            for (; Running; Session.Page++)
            {
                if (Session.Page > 1)
                    await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
                var request = new RestRequest("api/relevance/v4/search").AddQueryParameter("query", Session.SearchKeyword).AddQueryParameter("page", Session.Page);
                if (Session.Category != "")
                    request.AddQueryParameter("category", Session.Category);
                // Empty or unparsable content throws here and ends the whole run through the catch
                // below.
                var ads = JObject.Parse((await client.ExecuteAsync(request)).Content)["data"].ToList();
                AddLog($"Page {Session.Page}: {ads.Count} ads");
                if (ads.Count == 0)
                {
                    Session.IsStopScroll = true;
                    break;
                }

                // TakeWhile rechecks the limit before each ad, so a run can stop partway through a
                // page.
                foreach (var ad in ads.TakeWhile(ad => Running))
                    await CollectAd(client, (string)ad["id"], (string)ad["user_id"]);
            }
        }
        catch (Exception ex)
        {
            AddLog(ex.Message);
        }

        AddLog("Done");
        Session.IsProcessing = false;
    }

    private async Task CollectAd(RestClient client, string id, string userId)
    {
        // The id is recorded before any filtering, so a filtered or failed ad is not tried again
        // in this run. Repeats are skipped without being counted.
        if (Session.ListIds.Contains(id))
            return;
        var cfg = Session.Cfg;
        var url = cfg.BaseUrl + "/item/iid-" + id;
        Session.ListIds.Add(id);
        Session.Targets.Add(new LeadTarget { Id = id, UserId = userId, Url = url });
        // FilterUrls holds comma-separated substrings that are not trimmed: "iid-3" matches
        // .../item/iid-3 and also iid-30.
        if (Entries(cfg.FilterUrls).Any(url.Contains))
        {
            Ignore(url);
            return;
        }

        await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
        var response = await client.ExecuteAsync(new RestRequest("api/users/" + userId));
        if (!response.IsSuccessful)
        {
            Ignore(url);
            return;
        }

        var user = JsonConvert.DeserializeObject<OlxUser>(response.Content).data;
        var phone = user.phone ?? "";
        // && binds first, so an ad is ignored when a phone is required but empty, or when the
        // phone starts with any listed prefix; "021" drops 0213333.
        if (cfg.IsSaveOnlyHasPhone && phone == "" || Entries(cfg.FilterPhoneInitial).Any(phone.StartsWith))
        {
            Ignore(url);
            return;
        }

        // The same seller reached through another ad only refreshes the phone and counts as an
        // update.
        var lead = Session.Results.FirstOrDefault(l => l.UserId == userId);
        if (lead != null)
        {
            lead.Phone = phone;
            Session.JmlUpdate++;
        }
        else
        {
            Session.Results.Add(new Lead { UserId = userId, Name = user.name, Phone = phone, Url = url });
            Session.JmlInsert++;
        }

        AddLog((lead != null ? "Updated " : "Inserted ") + user.name);
    }

    private static string[] Entries(string list) => list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

    /// <summary>
    /// Both ends are inclusive and in seconds: 2 and 5 give 2 to 5 s, 0 and 0 give no delay, and a
    /// max more than one below min throws.
    /// </summary>
    private Task Wait(int min, int max) => Task.Delay(random.Next(min, max + 1) * 1000);

    private void Ignore(string url)
    {
        Session.JmlIgnored++;
        AddLog("Ignored " + url);
    }

    private void AddLog(string message)
    {
        Session.Logs.Add(new Log { Time = DateTime.Now, Message = message });
        Session.LastProcess = message;
        // Runs on the background task, so the refresh is posted to the UI thread. Before the
        // handle exists, only the lists change.
        if (IsHandleCreated)
            BeginInvoke(new Action(ShowData));
    }

    private void ShowData()
    {
        // ToList gives the grids snapshots, not the live lists.
        gridResults.DataSource = Session.Results.ToList();
        gridLogs.DataSource = Session.Logs.ToList();
        lblStatus.Text = $"Insert {Session.JmlInsert}, update {Session.JmlUpdate}, ignored {Session.JmlIgnored}. {Session.LastProcess}";
    }

    private void BtnSetting_Click(object sender, EventArgs e)
    {
        using var form = new FrmOlxCoIdSetting(Session.Cfg);
        form.ShowDialog();
        // Session.Cfg is reassigned only when the dialog reports OK.
        if (form.IsOK)
            Session.Cfg = form.Settings;
    }
}
