/*
 * Answers a weather query in several steps: it picks the best-matching place from the name|id list
 * that Init splits out of Geos.geoData, fetches that place's JSON forecast over HTTP, and builds
 * one result. The result's title carries a Korean sky label, and its custom control shows the
 * difference from yesterday, the fine dust grade and the forecast rows. Init must run first,
 * because it fills the place list and the context that Query, MakeBitmap and the translation
 * methods read. The theme sits in a static field so that controls made later start in it. The last
 * control built is kept so that SetTheme can restyle it in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Windy.Infrastructure.Storage;
using Windy.Plugin.Infrastructure;
using Windy.Plugin.SharedCommands;
using Windy.Plugin.Weather.ViewModels;
using Newtonsoft.Json;

namespace Windy.Plugin.Weather
{
	public class Main : IPlugin, IPluginI18n, IFeatures, ISavable, ISettingProvider
	{
		/// <summary>
		/// Filled once by Init, and its order matters: in Query, ties keep the earlier entry and a
		/// search with no match falls back to the first entry.
		/// </summary>
		private readonly List<Geo> geos = new List<Geo>();
		private static SettingsViewModel _viewModel;
		private class Geo
		{
			public string name;
			public string geoId;
		}


        /// <summary>
        /// Static, so every instance shares it and it lasts across queries; each new result control
        /// starts in this theme.
        /// </summary>
        private static string theme = "Light";

        private PluginInitContext Context { get; set; }

        public void Init(PluginInitContext context)
        {
            Context = context;
            _viewModel = new SettingsViewModel();

            // Build the list of Geo    
            foreach (var v in Geos.geoData.Split('*'))
            {
                // Each '*'-separated record is read as name|id; a record without '|' makes the [1]
                // index throw and aborts Init.
                geos.Add(new Geo() { 
                    name = v.Split('|')[0],
                    geoId = v.Split('|')[1]
                });
            }
        }

        private ResultControl currentResultControl;

        public List<Result> Query(Query query)
        {
            string search = query.Search;
            Console.WriteLine("날씨:" + search);
            // For "서울 날씨" this leaves "서울"; both keywords are removed wherever they appear, not
            // only at the ends.
            search = search.Replace("날씨", "").Replace("weather", "").Trim();

            // 도시명 찾기
            Geo res = geos[0];
            // Keeps the place whose name contains the search at the lowest index, so a name that
            // starts with the text beats one that has it in the middle. Ties keep the earlier list
            // entry because the comparison is strict. An empty search matches every name at index
            // 0, so the first entry wins.
            int minIndex = -1;
            foreach(var v in geos)
            {
                if(v.name.Contains(search))
                {
                    var index = v.name.IndexOf(search);
                    if (minIndex == -1 || minIndex > index)
                    {
                        res = v;
                        minIndex = index;
                    }
                }
            }

            try
            {


                Console.WriteLine("날씨req:" + search);
                WebRequest request =
              WebRequest.Create("https://weather.example/"+ res.geoId + ".json");
                request.ContentType = "application/json";
                request.Method = "GET";
                // The timeout is in milliseconds; a timeout or HTTP error throws from GetResponse
                // and ends in the catch below, which returns no results.
                request.Timeout = 3000;
                ((HttpWebRequest)request).KeepAlive = false;
                ((HttpWebRequest)request).ProtocolVersion = HttpVersion.Version10;

                // Get the response.
                ResponseData responseData = null;
                using (StreamReader httpWebStreamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    var responseText = httpWebStreamReader.ReadToEnd();
                    responseData = JsonConvert.DeserializeObject<ResponseData>(responseText, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                }
                // The first forecast row is treated as the current condition; an empty list makes
                // First throw, which also ends in the empty result.
                var first = responseData.data.First();
                string cloud = "";
 
                // Maps the service's sky code to a Korean label; a code not listed leaves cloud
                // empty, so the title ends with a bare ", ".
                if (first.cloud ==  "sunny")
                {
                    cloud = "맑음";
                }
                else if (first.cloud == "cloud")
                {
                    cloud = "구름많음";
                }
                else if (first.cloud == "blur")
                {
                    cloud = "흐림";
                }
                else if (first.cloud == "rain")
                {
                    cloud = "비";
                }
                else if (first.cloud == "rain_snow")
                {
                    cloud = "비,눈";
                }
                else if (first.cloud == "snow")
                {
                    cloud = "눈";
                }
                else if (first.cloud == "small_rain_snow_wind")
                {
                    cloud = "눈,비바람";
                }
                else if (first.cloud == "small_rain")
                {
                    cloud = "비약간";
                }
                else if (first.cloud == "snow_wind")
                {
                    cloud = "눈바람";
                }

                // Same kind of mapping for the fine dust grade; an unlisted grade leaves only the
                // prefix.
                string pm10Text = "미세먼지 ";
                if (responseData.pm10 == "good")
                {
                    pm10Text += "좋음";
                }
                else if (responseData.pm10 == "normal")
                {
                    pm10Text += "보통";
                }
                else if (responseData.pm10 == "worse")
                {
                    pm10Text += "나쁨";
                }
                else if (responseData.pm10 == "worst")
                {
                    pm10Text += "매우나쁨";
                }

                // Fills the display-only fields of every row for its DataControl; TempText keeps
                // decimals, so a temp of 23.7 gives "23.7°".
                foreach (var data in responseData.data)
                {
                    data.Image = MakeBitmap(data.cloud);
                    data.TempText = string.Format("{0}°", data.temp);
                }

                Console.WriteLine("날씨res:" + search);
                return new List<Result>
                {
                    new Result
                    {
                        // The icon path reuses the raw code, so each code needs a matching
                        // Images/<code>.png.
                        Title = res.name + ", "+cloud,
                        IcoPath = "Images/"+first.cloud+".png",
                        Score = 1000,
                        PluginDirectory = Context.CurrentPluginMetadata.PluginDirectory,
                        SubTitle = "",
                        Action = c =>
                        {
                            SearchWeb.NewTabInBrowser("https://www.weather.go.kr/w/index.do");
                            return true;
                        },
                        CreateResultControl = () =>
                        {
                            // Built only when the host asks for the control, and kept so SetTheme
                            // can restyle it. With diff 2.5 and cloud 맑음 the text is "어제보다 2.5도 높음
                            // / 맑음"; a diff of 0 gives the same-as-yesterday text without the sky
                            // label. The main temperature is cast to int, so 23.7 shows as "23°".
                            currentResultControl = new WeatherResultControl(new ResultControlModel()
                            {
                                diffCloudText = (responseData.diff == 0) ? "어제와 같음":string.Format("어제보다 {0}도 {1} / {2}", Math.Abs(responseData.diff), ((responseData.diff>0) ?"높음":"낮음"), cloud),
                                pm10Text = pm10Text,
                                temp = string.Format("{0}°", (int)first.temp),
                                image = MakeBitmap(first.cloud),
                                datas = responseData.data, Theme = theme
                             });
                            return currentResultControl;
                        }
                    }
                };

            }
            catch(Exception ee)
            {
                // Errors are only written to the console; the caller sees an empty list.
                Console.WriteLine(ee.Message);
                Console.WriteLine(ee.StackTrace);
            }
            return new List<Result>();
        }



        /// <summary>
        /// Stores the theme for controls built later and applies it to the control already built,
        /// if there is one.
        /// </summary>
        public void SetTheme(string theme)
        {
            Main.theme = theme;
            if(currentResultControl != null)
                currentResultControl.SetTheme(theme);
        }



        public string GetTranslatedPluginTitle()
        {
            return Context.API.GetTranslation("Windy_plugin_weather_plugin_name");
        }



        public string GetTranslatedPluginDescription()
        {
            return Context.API.GetTranslation("Windy_plugin_weather_plugin_description");
        }


        /// <summary>
        /// Persists settings through the view model's JSON storage; Init must have created the view
        /// model first.
        /// </summary>
        public void Save()
        {
            _viewModel.Save();
        }



        /// <summary>
        /// Returns an empty control, so the plugin offers no settings UI.
        /// </summary>
        public Control CreateSettingPanel()
        {
            return new Control();
        }



        public BitmapImage MakeBitmap(string file)
        {
            BitmapImage ret = new BitmapImage();
            ret.BeginInit();
            ret.UriSource = new Uri(Context.CurrentPluginMetadata.PluginDirectory + "\\Images\\" + file + ".png", UriKind.Absolute);
            ret.CacheOption = BitmapCacheOption.OnLoad;
            ret.EndInit();

            ret.Freeze();
            return ret;
        }



    }
}
