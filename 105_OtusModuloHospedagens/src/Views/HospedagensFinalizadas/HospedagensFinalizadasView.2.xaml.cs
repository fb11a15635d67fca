/*
 * Code-behind for HospedagensFinalizadasView, a CustomControl whose constructor only loads its
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.ViewModels.ReservasHospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using DevExpress.Xpf.Grid;
using Otus.Infraestrutura.Styles.Controls;

namespace Otus.Modulo.Hospedagens.Views.HospedagensFinalizadas
{
    public partial class HospedagensFinalizadasView : CustomControl
    {
        public HospedagensFinalizadasView()
        {
            InitializeComponent();
        }
    }
}
