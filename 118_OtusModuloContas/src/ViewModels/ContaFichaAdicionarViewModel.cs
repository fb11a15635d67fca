/*
 * Add form for accounts that binds ContaDto and ContaViewModel to the account module service, with
 * all behaviour inherited from FichaBaseAdicionar.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Contas.ViewModels
{
    public class ContaFichaAdicionarViewModel : FichaBaseAdicionar<ContaDto, ContaViewModel, IContaModuleService>
    {
        public ContaFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
