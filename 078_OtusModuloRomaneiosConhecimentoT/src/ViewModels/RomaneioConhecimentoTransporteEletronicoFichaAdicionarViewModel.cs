/*
 * View model for adding a romaneio of CT-e. All of its behaviour comes from FichaBaseAdicionar,
 * closed over the romaneio DTO, its view model and the module service contract. The constructor
 * only forwards the injected service to the base.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    public class RomaneioConhecimentoTransporteEletronicoFichaAdicionarViewModel : FichaBaseAdicionar<RomaneioConhecimentoTransporteEletronicoDto, RomaneioConhecimentoTransporteEletronicoViewModel, IRomaneioConhecimentoTransporteEletronicoModuleService>
    {
        #region Construtores

        public RomaneioConhecimentoTransporteEletronicoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }

        #endregion
    }
}
