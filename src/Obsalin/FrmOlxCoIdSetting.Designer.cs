using System.Windows.Forms;

namespace Obsalin;

partial class FrmOlxCoIdSetting
{
    private PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };

    private void InitializeComponent()
    {
        Controls.Add(propertyGrid);
        propertyGrid.BringToFront();
        Text = "Setting";
        ClientSize = new System.Drawing.Size(400, 450);
    }
}
