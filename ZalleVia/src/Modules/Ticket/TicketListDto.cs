using System;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    /// <summary>
    /// One row of the ticket list.
    /// </summary>
    public class TicketListDto
    {
        /// <summary>
        /// id 
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// başlık 
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// daire adı 
        /// </summary>
        public string ApartmentName { get; set; }

        /// <summary>
        /// atanan personelin ismi 
        /// </summary>
        public string AssignedPersonel { get; set; }

        /// <summary>
        /// oluşturulma tarihi 
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// durum 
        /// </summary>
        public TicketStatus Status { get; set; }

        /// <summary>
        /// This value is worked out from Status on every read and raises no change notification. A
        /// changed Status shows only after the row is bound again.
        /// </summary>
        public Color StatusColor => Status.ToTicketStatusColor(); 
        /// <summary>
        /// This text is the grouping key, so tickets whose statuses map to the same text land in
        /// one group.
        /// </summary>
        public string StatusTextForGrouping => Status.ToTicketGroupText(); 
    }
}
