/*
 * A UserControl that only loads its XAML-defined content through InitializeComponent and adds no
 * behaviour of its own.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para OutrasInformacoesFichaBase.xaml
    /// </summary>
    public partial class OutrasInformacoesFichaBase : UserControl
    {
        public OutrasInformacoesFichaBase()
        {
            InitializeComponent();
        }
    }

}
