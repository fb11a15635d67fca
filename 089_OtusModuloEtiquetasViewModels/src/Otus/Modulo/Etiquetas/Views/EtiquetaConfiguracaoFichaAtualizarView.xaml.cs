/*
 * Code-behind for the update variant of the configuration form; like the add variant, it holds no
 * logic beyond loading its XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Views;
using Otus.Modulo.Etiquetas.ViewModels;

namespace Otus.Modulo.Etiquetas.Views
{
    /// <summary>
    /// Interaction logic for EtiquetaConfiguracaoFichaAtualizarView.xaml
    /// </summary>
    public partial class EtiquetaConfiguracaoFichaAtualizarView : UserControl
    {
        public EtiquetaConfiguracaoFichaAtualizarView()
        {
            InitializeComponent();  
        }
    }
}
