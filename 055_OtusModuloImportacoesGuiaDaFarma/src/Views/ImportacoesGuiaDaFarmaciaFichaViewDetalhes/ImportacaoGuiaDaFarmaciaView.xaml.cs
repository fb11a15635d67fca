/*
 * Code-behind for the import details view, derived from CustomUserControl. Its constructor only
 * loads the XAML, so the layout and bindings are defined in the markup.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.UserControls;
using System.Windows;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Events;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using DevExpress.Mvvm.UI.Interactivity;
using Otus.Infraestrutura.Services;
using Prism.Events;
using Prism.Regions;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia.Views.ImportacoesGuiaDaFarmaciaFichaViewDetalhes
{
    public partial class ImportacaoGuiaDaFarmaciaView : CustomUserControl
    {
        public ImportacaoGuiaDaFarmaciaView()
        {
            InitializeComponent();
        }
    }
}
