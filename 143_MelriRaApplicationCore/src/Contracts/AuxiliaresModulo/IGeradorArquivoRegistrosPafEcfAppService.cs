/*
 * Declares the asynchronous contract that produces PAF-ECF fiscal file content. One method returns
 * the file's text lines directly, and two others return Z4 and W4 record DTOs, each built from its
 * own parameter DTO. Every call also takes the caller's IUsuarioIdentity.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Movimentacoes.RequisicoesExternas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGeradorArquivoRegistrosPafEcfAppService
    {
        Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivo(GeradorArquivoRegistrosPafEcfDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<RegistroZ4Dto>> ObterRegistrosZ4ArquivoVendasIdentificasCpfCnpj(GeradorArquivoVendasIdentificadasCpfCnpjPafEcfDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<RegistroW4Dto>> ObterRegistrosW4ArquivoRequisicaoExterna(GeradorArquivoRequisicaoExternaDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Unlike the other members, this takes a bare string instead of a parameter DTO and yields
        /// RequisicaoExternaDto items rather than RegistroW4Dto.
        /// </summary>
        Task<IEnumerable<RequisicaoExternaDto>> ObterRegistrosW4(string informacao, IUsuarioIdentity usuarioIdentity);
    }
}
