/*
 * Declares the generation, printing and ConsultarNotasTomadas operations found in the other NFSe
 * service contracts, plus Cancelar and Efetivar, which return a MovimentacaoDto.
 * ConsultarMunicipioConveniadoAmbienteNacional is the only member here that returns a string.
 */
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface INotaFiscalServicoEletronicaNacionalAppService
    {
        void AtualizarArquivosDoComponente(string idEmpresa);

        RetornoEnvioNFSeDto GerarNotasFiscaisServico(string davOsReferencia, bool transmitir, PlanoContaDto planoConta, CentroCustoDto centroCusto,
            IUsuarioIdentity usuario);

        /// <summary>
        /// Identifies the user by a nomeUsuario string and the company by idEmpresa, not by
        /// IUsuarioIdentity; Efetivar follows the same pattern.
        /// </summary>
        MovimentacaoDto Cancelar(HistoricoDto historicoDto, string idEmpresa, string nomeUsuario);

        byte[] ObterImpresso(MovimentacaoDto dto, string idEmpresa);

        MovimentacaoDto Efetivar(string movimentacaoReferencia, string idEmpresa, string nomeUsuario);

        RetornoEnvioNFSeDto GerarNotasFiscaisServicoContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos, IUsuarioIdentity usuarioIdentity);
        
        /// <summary>
        /// Takes only idEmpresa; the contract does not define the content of the returned string.
        /// </summary>
        string ConsultarMunicipioConveniadoAmbienteNacional(string idEmpresa);
        void ConsultarNotasTomadas(IUsuarioIdentity usuarioIdentity);
    }
}
