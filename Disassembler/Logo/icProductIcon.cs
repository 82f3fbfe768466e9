using System.Windows.Controls;

namespace Disassembler.Logo
{
    /// <summary>
    /// Interaction logic for icProductIcon.xaml
    /// </summary>
    public partial class icProductIcon : UserControl
    {
        public icProductIcon()
        {
            InitializeComponent();
        }
    }
}
