using Sunny.UI;
using Newtonsoft.Json;

namespace Obsalin
{
    public partial class FrmOlxCoIdSetting : UIEditForm
    {
        public readonly AppSettings Settings;

        public FrmOlxCoIdSetting(AppSettings settings)
        {
            InitializeComponent();
            Settings = JsonConvert.DeserializeObject<AppSettings>(JsonConvert.SerializeObject(settings));
            propertyGrid.SelectedObject = Settings;
        }
    }
}
