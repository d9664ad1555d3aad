/*
 * Ties the meter readings list page to MeterReadingViewModel, passing the Autofac parameters to
 * ListPageBase.
 */
namespace ZalleVia.Modules.MeterReadings
{
    public class MeterReadingsPageBase : ListPageBase<MeterReadingViewModel>
    {
        public MeterReadingsPageBase(params Autofac.TypedParameter[] parameters) : base(parameters)
        {

        }
    }
}
