/*
 * Declares five operations keyed by company id or user identity. Two generation calls return
 * RetornoEnvioNFSeDto, ObterImpresso returns a byte array for a MovimentacaoDto, and two void
 * calls give callers no result value.
 */
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface INotaFiscalServicoEletronicaAppService
    {
        void AtualizarArquivosDoComponente(string idEmpresa);

        /// <summary>
        /// Generates from one davOsReferencia with PlanoContaDto and CentroCustoDto.
        /// GerarNotasFiscaisServicoContratos instead takes collections of contract references and
        /// ItemDto services.
        /// </summary>
        RetornoEnvioNFSeDto GerarNotasFiscaisServico(string davOsReferencia, bool transmitir, PlanoContaDto planoConta, CentroCustoDto centroCusto, IUsuarioIdentity usuarioIdentity);
        byte[] ObterImpresso(MovimentacaoDto dto, string idEmpresa);

        RetornoEnvioNFSeDto GerarNotasFiscaisServicoContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos, IUsuarioIdentity usuarioIdentity);

        void ConsultarNotasTomadas(IUsuarioIdentity usuarioIdentity);
    }
}
