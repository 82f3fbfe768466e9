using System.Windows.Controls;

namespace Disassembler.Logo
{
    /// <summary>
    /// Interaction logic for icProductLogo.xaml
    /// </summary>
    public partial class icProductLogo : UserControl
    {
        public icProductLogo()
        {
            InitializeComponent();
        }
    }
}
