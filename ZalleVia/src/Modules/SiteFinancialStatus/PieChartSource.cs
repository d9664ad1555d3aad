/*
 * Holds one titled pie chart's data series, a StackingAreaValue collection, and raises a change
 * notification for ChartSource whenever it is assigned.
 */
using ZalleVia.Core.Base;
using MvvmHelpers;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    public class PieChartSource : BindableBase
    {
        public int ChartId { get; set; }
        public string ChartTitle { get; set; }


        public ObservableRangeCollection<StackingAreaValue> _chartSource;
        public ObservableRangeCollection<StackingAreaValue> ChartSource
        {
            get
            {
                return _chartSource;
            }
            set
            {
                // No equality check, so reassigning the same collection still notifies.
                _chartSource = value;
                OnPropertyChanged(nameof(ChartSource));
            }
        }

       
    }
}
