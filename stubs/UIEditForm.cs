// Stand-in for SunnyUI's UIEditForm (no registry here serves SunnyUI): OK and Cancel buttons.
using System.Windows.Forms;

namespace Sunny.UI;

public class UIEditForm : Form
{
    public bool IsOK { get; private set; }

    public UIEditForm()
    {
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
        ok.Click += (s, e) => IsOK = true;
        Controls.AddRange(new Control[] { ok, cancel });
        AcceptButton = ok;
        CancelButton = cancel;
    }
}
