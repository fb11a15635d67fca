/*
 * View model for updating an existing romaneio of CT-e. All of its behaviour comes from
 * FichaBaseAtualizar, closed over the same DTO, view model and service contract as the add form.
 * The constructor only forwards the injected service.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    public class RomaneioConhecimentoTransporteEletronicoFichaAtualizarViewModel : FichaBaseAtualizar<RomaneioConhecimentoTransporteEletronicoDto, RomaneioConhecimentoTransporteEletronicoViewModel, IRomaneioConhecimentoTransporteEletronicoModuleService>
    {
        #region Construtores

        public RomaneioConhecimentoTransporteEletronicoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
        #endregion
    }
}
