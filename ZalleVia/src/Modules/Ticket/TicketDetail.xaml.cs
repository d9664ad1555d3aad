// ReSharper disable once CheckNamespace

using ZalleVia.Entities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Ticket
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class TicketDetail : TicketDetailBase
   {
      /// <summary>
      /// Wraps the ticket id and permission as Autofac typed parameters, each matched by its type
      /// (string, SecurityGroupDto) when handed to the base class.
      /// </summary>
      public TicketDetail(string externalId, SecurityGroupDto permission) : base(new Autofac.TypedParameter(typeof(string), externalId), new Autofac.TypedParameter(typeof(SecurityGroupDto), permission))
      {
         InitializeComponent();
         // Must follow InitializeComponent, which assigns the XAML-named NotesLayout field.
         BindableLayout.SetItemTemplate(NotesLayout, CreateNoteItemTemplate());
      }
   }
}
