/*
 * Bindable popup model with two settable commands; the constructor assigns neither, so both stay
 * null until a caller sets them.
 */
using ZalleVia.Core.Base;
using Autofac;
using FFImageLoading.Forms;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class NfcRematchPopupModel : BindableBase
    {
        public ICommand ClosePopupCommand { get; set; }
        public ICommand ControlPointUpdateCommand { get; set; }
        public NfcRematchPopupModel()
        {
        }
    }
}
