/*
 * Values bound by the weather result control: preformatted texts, the theme, the current icon and
 * the forecast rows, each of which gets its own DataControl.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Windy.Plugin.Weather.ViewModels
{
    public class ResultControlModel : BaseModel
    {
        public string temp { get; set; }
        public string diffCloudText { get; set; }
        public string pm10Text { get; set; }
        public string Theme { get; set; }
        public List<Data> datas { get; set; }

        public BitmapImage image { get; set; }
        public BitmapImage PlayImage { get; set; }

    }
}
