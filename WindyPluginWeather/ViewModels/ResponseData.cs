/*
 * JSON shapes of the forecast response: the difference from yesterday, the fine dust grade and a
 * list of forecast rows. Each row also carries two display fields that are filled after parsing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Windy.Plugin.Weather.ViewModels
{

    [Serializable]
    public class ResponseData
    {
        [JsonProperty(PropertyName = "data")]
        public List<Data> data;
        [JsonProperty(PropertyName = "diff")]
        public double diff;
        [JsonProperty(PropertyName = "pm10")]
        public string pm10;
    }

    [Serializable]
    public class Data : BaseModel
    {
        [JsonProperty(PropertyName = "date")]
        public string date { get; set; }
        [JsonProperty(PropertyName = "time")]
        public string time { get; set; }
        [JsonProperty(PropertyName = "cloud")]
        public string cloud { get; set; }
        [JsonProperty(PropertyName = "rain")]
        public double rain { get; set; }
        [JsonProperty(PropertyName = "temp")]
        public double temp { get; set; }

        /// <summary>
        /// Not read from JSON; Query formats it from temp.
        /// </summary>
        [JsonIgnore]
        public string TempText { get; set; }


        /// <summary>
        /// Not read from JSON; Query loads it from the row's cloud code.
        /// </summary>
        [JsonIgnore]
        public BitmapImage Image { get; set; }
    }
}
