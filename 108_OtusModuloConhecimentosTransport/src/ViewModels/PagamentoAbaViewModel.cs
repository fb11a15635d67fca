using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Attributes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Prism.Regions;
using System.Windows.Markup;

//ViewModelCreate.Ancestral

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    #region View Model
    /// <summary>
    /// ViewModel PagamentoAbaViewModel
    /// </summary>
    public class PagamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PagamentoAbaViewModel"/> class
        /// </summary>
        public PagamentoAbaViewModel(IViewModelDtoBase viewModel) : base("Pagamento", "Parcelas e forma de pagamento", viewModel)
        {
        }
    }
    #endregion
}
