/*
 * Declares the same members as the Nacional contract except
 * ConsultarMunicipioConveniadoAmbienteNacional. Cancelar and Efetivar return a MovimentacaoDto
 * using idEmpresa and nomeUsuario, and ObterImpresso returns bytes.
 */
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface INotaFiscalServicoEletronicaV2AppService
    {
        void AtualizarArquivosDoComponente(string idEmpresa);

        /// <summary>
        /// The identity parameter is named usuario here but usuarioIdentity in the contracts
        /// overload. Callers using named arguments must use each name exactly as declared.
        /// </summary>
        RetornoEnvioNFSeDto GerarNotasFiscaisServico(string davOsReferencia, bool transmitir, PlanoContaDto planoConta, CentroCustoDto centroCusto,
            IUsuarioIdentity usuario);

        MovimentacaoDto Cancelar(HistoricoDto historicoDto, string idEmpresa, string nomeUsuario);

        byte[] ObterImpresso(MovimentacaoDto dto, string idEmpresa);

        MovimentacaoDto Efetivar(string movimentacaoReferencia, string idEmpresa, string nomeUsuario);

        RetornoEnvioNFSeDto GerarNotasFiscaisServicoContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos, IUsuarioIdentity usuarioIdentity);

        void ConsultarNotasTomadas(IUsuarioIdentity usuarioIdentity);
    }
}
