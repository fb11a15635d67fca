/*
 * Supplies the form for adding a return. It binds DevolucaoDto, DevolucaoViewModel and
 * IDevolucaoModuleService to the shared add-form base, which receives the injected service.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class DevolucaoFichaAdicionarViewModel : FichaBaseAdicionar<DevolucaoDto, DevolucaoViewModel, IDevolucaoModuleService>
    {
        public DevolucaoFichaAdicionarViewModel(IWService service) : base(service) { }
    }
}
