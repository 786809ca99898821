/*
 * Exposes one account to the host as a plugin. The constructor builds the main form first because
 * the template form is given it, and the lifecycle methods forward to the main form.
 */
using System.Threading.Tasks;


namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public AppPlugin(Account account, object frmMenu)
        {
            Account = account;
            // Because frmMenu is cast to dynamic, the form constructor overload is chosen at run
            // time.
            FrmPlugin = new FrmOlxCoId(account, (dynamic)frmMenu);

            FrmTemplate = new FrmTemplate(account, (dynamic)frmMenu, FrmPlugin);
        }

        public readonly FrmOlxCoId FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public readonly Account Account;

        /// <summary>
        /// Joins the account code and id with a separator string produced by SERT.
        /// </summary>
        public string Name() => Account.Code + Module1.SERT("\uE85F", 1202055282) + Account.Id;

        public FrmTemplate PluginForm()
        {
            return FrmTemplate;
        }
        public void Stop()
        {
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }

        public async Task Start() => FrmPlugin.Start();
    }
}
