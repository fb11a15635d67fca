/*
 * Code-behind for the encargo social ficha. It only loads the XAML; bindings and layout live in
 * the markup.
 */
using System.Windows;
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.EncargosSocial.Views
{
    using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;

    public partial class EncargoSocialFichaView : UserControl
    {
        #region Public Constructors

        public EncargoSocialFichaView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
