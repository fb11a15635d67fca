/*
 * Declares asynchronous management of transport operation identifier codes: a search by inclusion
 * date range, plus cancel and close actions addressed by the code's reference string. Cancel and
 * close wrap their response DTOs in Result, so callers inspect that wrapper rather than receiving
 * the DTO alone.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoCodigoIdentificadorOperacaoTransporteAppService
    {
        Task<IEnumerable<CodigoIdentificadorOperacaoTransporteDto>> PesquisarPorDataInclusao(System.DateTime dataInicial, System.DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        Task<Result<PefCancelamentoResponseDto>> Cancelar(string codigoIdentificadorOperacaoTransporteReferencia, string motivo, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Closing takes a full PefEncerramentoRequestDto, whereas cancelling takes only a
        /// free-text reason.
        /// </summary>
        Task<Result<PefEncerramentoResponseDto>> Encerrar(string codigoIdentificadorOperacaoTransporteReferencia, PefEncerramentoRequestDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
