/*
 * Updating form for a DAV OS movement. After each base persist, it sends a status notification
 * through NotificacaoStatusDavOsWhatsAppService together with the status code recorded at the
 * previous persist. It then records the new code, so each notification can compare the saved
 * status with the one before it.
 */
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsFichaAtualizarViewModel: FichaAtualizarMovimentacao<DavOsViewModel, IDocumentoAuxiliarOrdemServicoModuleService> {
        /// <summary>
        /// Status code captured after the last persist; it stays 0 until the first persist.
        /// </summary>
        private int _codigoStatusPersistido;

        public DavOsFichaAtualizarViewModel(IWService service, IAutenticacaoService autenticacaoService, INotificacao notificacao) : base(service, autenticacaoService, notificacao) {
        }

        protected override async Task<MovimentacaoDto> Persistir(IFormularioEntity formulario) {
            var movimentacaoDto = await base.Persistir(formulario);

            // The order matters: the notifier receives the old code before the field is
            // overwritten with the new one.
            NotificacaoStatusDavOsWhatsAppService.Notificar(movimentacaoDto, _codigoStatusPersistido);
            _codigoStatusPersistido = ObterCodigoStatusDavOs(movimentacaoDto);

            return movimentacaoDto;
        }

        private static int ObterCodigoStatusDavOs(MovimentacaoDto movimentacaoDto) {
            var isStatus = movimentacaoDto.IsNotNull() && movimentacaoDto.StatusDocumentoAuxiliarOrdemServico.IsNot<StatusDocumentoAuxiliarOrdemServicoDtoNull>();
            // Returns 0 when the DTO is null or its status is the null-object type.
            return isStatus ? movimentacaoDto.StatusDocumentoAuxiliarOrdemServico.TipoStatusDocumentoAuxiliarOrdemServico.Codigo : 0;
        }
    }
}
