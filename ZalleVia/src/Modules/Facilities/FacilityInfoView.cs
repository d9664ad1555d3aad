/*
 * Builds a scrolling details page in code for one facility. The facility becomes the page's
 * binding context, so the title, image, description, capacity and colored status are all read from
 * it by property name and follow its changes when it raises property notifications.
 */
using Xamarin.Forms;

namespace ZalleVia.Modules.Facilities
{
    /// <summary>
    /// The details of one facility, bound to the FacilityDto tapped in the list.
    /// </summary>
    public class FacilityInfoView : ContentPage
    {
        public FacilityInfoView(FacilityDto facility)
        {
            BindingContext = facility;
            // Binding the page's own TitleProperty makes the navigation bar title follow
            // FacilityDto.Title.
            this.SetBinding(TitleProperty, nameof(FacilityDto.Title));

            // A fixed 200-high banner; AspectFill crops the picture to fill the width rather than
            // letterboxing it.
            var image = new Image { HeightRequest = 200, Aspect = Aspect.AspectFill };
            image.SetBinding(Image.SourceProperty, nameof(FacilityDto.MobileImageUrl));
            var description = new Label();
            description.SetBinding(Label.TextProperty, nameof(FacilityDto.Description));
            var capacity = new Label();
            capacity.SetBinding(Label.TextProperty, nameof(FacilityDto.Capacity));
            var status = new Label();
            status.SetBinding(Label.TextProperty, nameof(FacilityDto.StatusText));
            // The status supplies both the text and its color, each through a separate binding.
            status.SetBinding(Label.TextColorProperty, nameof(FacilityDto.StatusColor));

            BackgroundColor = Color.White;
            Content = new ScrollView
            {
                Content = new StackLayout { Padding = 20, Children = { image, description, capacity, status } }
            };
        }
    }
}
