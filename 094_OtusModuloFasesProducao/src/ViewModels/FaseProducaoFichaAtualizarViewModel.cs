/*
 * View model for updating a production phase. It only sets the DTO, view model and service types
 * and passes the injected service to the generic base.
 */
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.FasesProducao.ViewModels
{
    public class FaseProducaoFichaAtualizarViewModel : FichaBaseAtualizar<FaseProducaoDto, FaseProducaoViewModel, IFaseProducaoModuleService>
    {
        public FaseProducaoFichaAtualizarViewModel(IWService service)
            : base(service) { }
    }
}
