using System.Windows.Forms;

namespace Obsalin;

partial class FrmOlxCoId
{
    internal TextBox txtKeyword = new TextBox();
    internal TextBox txtCategory = new TextBox();
    internal NumericUpDown numLimit = new NumericUpDown { Maximum = 10000, Value = 10 };
    internal Button btnSetting = new Button { Text = "Setting" };
    private DataGridView gridResults = new DataGridView { Dock = DockStyle.Fill };
    private DataGridView gridLogs = new DataGridView { Dock = DockStyle.Bottom };
    private Label lblStatus = new Label { Dock = DockStyle.Bottom, AutoSize = true };

    private void InitializeComponent()
    {
        var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        top.Controls.AddRange(new Control[] { new Label { Text = "Keyword, category, limit", AutoSize = true }, txtKeyword, txtCategory, numLimit, btnSetting });
        Controls.AddRange(new Control[] { gridResults, gridLogs, lblStatus, top });
        btnSetting.Click += BtnSetting_Click;
        Text = "OLX.co.id";
        ClientSize = new System.Drawing.Size(640, 480);
    }
}
