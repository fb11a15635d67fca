/*
 * Code-behind for the encargo social detail view. It derives from CustomUserControl instead of
 * UserControl, and only loads its XAML.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.EncargosSocial.Views.FichaViewDetalhes
{
    public partial class EncargoSocialView : CustomUserControl
    {
        #region Public Constructors

        public EncargoSocialView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
