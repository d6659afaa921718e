// The fields that Page.xaml names, as Silverlight's build generates them.
using System.Windows.Controls;

namespace DynamicXap_CS
{
    public partial class Page
    {
        internal Grid LayoutRoot;
        internal TextBox LastNameSearch;
        internal StackPanel panel1;
    }
}
