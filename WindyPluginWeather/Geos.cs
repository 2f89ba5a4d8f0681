namespace Windy.Plugin.Weather
{
    /// <summary>
    /// Built-in city list parsed by Main.Init: '*'-separated "name|geoId" entries, where geoId is
    /// the forecast service's location id. The first entry is the default city.
    /// </summary>
    public static class Geos
    {
        public const string geoData = "서울|1100000000*부산|2600000000*대구|2700000000*인천|2800000000*광주|2900000000"
            + "*대전|3000000000*울산|3100000000*세종|3611000000*제주|5000000000";
    }
}
