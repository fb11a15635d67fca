/*
 * Code-behind for the add variant of the configuration form; it holds no logic beyond loading its
 * XAML markup through InitializeComponent.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.Etiquetas.Views
{
    /// <summary>
    /// Interaction logic for EtiquetaConfiguracaoFichaAdicionarView.xaml
    /// </summary>
    public partial class EtiquetaConfiguracaoFichaAdicionarView : UserControl
    {
        public EtiquetaConfiguracaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
