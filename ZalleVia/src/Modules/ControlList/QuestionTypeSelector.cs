/*
 * Chooses the item template for question lists. A QuestionInfoDto whose type is Selection gets
 * SelectionTemplate, and any other item, question or not, gets MultiSelectionTemplate.
 */
using ZalleVia.Modules.Tours.Models;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlList
{
    public class QuestionTypeSelector : DataTemplateSelector
    {
        public DataTemplate SelectionTemplate { get; set; }
        public DataTemplate MultiSelectionTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is QuestionInfoDto question)
            {
                return question.Type == Models.QuestionType.Selection ? SelectionTemplate : MultiSelectionTemplate;
            }

            return MultiSelectionTemplate;
        }
    }
}
