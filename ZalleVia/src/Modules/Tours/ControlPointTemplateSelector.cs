using ZalleVia.Modules.Tours.Models;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class ControlPointTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TourStartItemTemplate { get; set; }
        public DataTemplate TourPersonItemTemplate { get; set; }
        public DataTemplate ReadItemTemplate { get; set; }
        public DataTemplate UnreadItemTemplate { get; set; }
        public DataTemplate NotSetItemTemplate { get; set; }
        /// <summary>
        /// Picks the list row template from the checkpoint status. ReadWithQR has no case of its own,
        /// so it falls through to NotSetItemTemplate, as do items that are not checkpoints.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ControlPointInfoDto controlPoint)
            {
                switch (controlPoint.Status)
                {
                    case ControlPointStatus.TourStart:
                        return TourStartItemTemplate;
                    case ControlPointStatus.TourPerson:
                        return TourPersonItemTemplate;
                        case ControlPointStatus.Read:
                        return ReadItemTemplate;
                    case ControlPointStatus.Unread:
                        return UnreadItemTemplate;
                    case ControlPointStatus.NotSet:
                        return NotSetItemTemplate;
                }
            }
            return NotSetItemTemplate;
        }
    }
}
