using System.Windows;

namespace Luminar.RightPanel.Styles
{
    /// <summary>
    /// Interaction logic for ButtonStyles.xaml
    /// </summary>
    public partial class ButtonStyles : ResourceDictionary
    {
        
    }
}
