using System.Windows;

namespace Windy.Plugin.Weather
{
    /// <summary>
    /// WeatherResultControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WeatherResultControl : ResultControl
    {
        public WeatherResultControl(ViewModels.ResultControlModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;

            // Applies the theme taken from the model.
            base.SetTheme(viewModel.Theme);

            // Adds one DataControl per forecast row to the forecast panel, in list order, each
            // bound to its row.
            foreach(var data in viewModel.datas)
            {
                DataControl dc = new DataControl();
                dc.DataContext = data;
                forecast.Children.Add(dc);
            }
        }
    }
}
