using System.Windows;
using System.Windows.Controls;

namespace Windy.Plugin.Weather
{
    /// <summary>
    /// DataControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DataControl : Border
    {
        /// <summary>
        /// One row of the hourly forecast strip; its DataContext is a single Data item.
        /// </summary>
        public DataControl()
        {
            InitializeComponent();
        }
    }
}
