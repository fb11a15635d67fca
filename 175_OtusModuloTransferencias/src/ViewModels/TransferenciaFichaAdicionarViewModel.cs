/*
 * View model for the form that adds a transfer. All of its behaviour comes from the generic base,
 * which is bound here to the transfer DTO, its view model and its service contract.
 */
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Transferencias.ViewModels
{
    public class TransferenciaFichaAdicionarViewModel : FichaBaseAdicionar<TransferenciaDto, TransferenciaViewModel, ITransferenciaModuleService>
    {
        public TransferenciaFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
