/*
 * Add form for a new physical stock; all loading, editing and saving comes from
 * FichaBaseAdicionar, typed by the stock DTO, its view model and the stock module service
 * contract.
 */
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Utils;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Mvvm;
using Prism.Regions;
using Otus.Modulo.EstoquesFisicos.Views;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Support;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class EstoqueFisicoFichaAdicionarViewModel : FichaBaseAdicionar<EstoqueFisicoDto, EstoqueFisicoViewModel, IEstoqueFisicoModuleService>
    {
        /// <summary>
        /// Only forwards the service wrapper to the base; the list view model opens this form
        /// through the view name "EstoqueFisicoFichaAdicionarView".
        /// </summary>
        public EstoqueFisicoFichaAdicionarViewModel(IWService service) : base(service)
        {
           
        }        
    }
}
