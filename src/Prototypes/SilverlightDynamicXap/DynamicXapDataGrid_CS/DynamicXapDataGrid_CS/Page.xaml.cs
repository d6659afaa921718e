/*
 * A user control whose constructor loads the controls declared in its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DynamicXapDataGrid_CS
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
        }
    }
}
