/*
 * Compiled XAML page whose constructors pass Autofac typed parameters to the base page: either
 * none, or the pool id as a single string.
 */
using ZalleVia.Globalization;
using Autofac;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.PoolValues
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewPoolValuePage : NewPoolValuePageBase
    {
        public NewPoolValuePage() : base(Array.Empty<TypedParameter>())
		{
            InitializeComponent();
        }

        /// <summary>
        /// A TypedParameter matches by type rather than name, so the id fills a string parameter.
        /// </summary>
        public NewPoolValuePage(string poolId) : base(new TypedParameter[] { new TypedParameter(typeof(string), poolId) })
		{
            InitializeComponent();
        }
    }
}
