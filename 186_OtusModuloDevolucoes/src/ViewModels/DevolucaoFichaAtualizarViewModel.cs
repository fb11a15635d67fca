/*
 * Supplies the form for updating a return. It binds DevolucaoDto, DevolucaoViewModel and
 * IDevolucaoModuleService to the shared update-form base, which receives the injected service.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class DevolucaoFichaAtualizarViewModel : FichaBaseAtualizar<DevolucaoDto, DevolucaoViewModel, IDevolucaoModuleService>
    {
        public DevolucaoFichaAtualizarViewModel(IWService service) : base(service) { }
    }
}
