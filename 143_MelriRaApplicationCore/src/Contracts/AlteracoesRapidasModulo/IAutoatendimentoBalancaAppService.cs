/*
 * Two-operation contract. One asynchronous call returns an AutoatendimentoBalancaDto for a product
 * reference and a company reference. One synchronous call returns the next sequence number as a
 * long for a given reference.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo
{
    public interface IAutoatendimentoBalancaAppService
    {
        Task<AutoatendimentoBalancaDto> Obter(string produtoFixoReferencia, string empresaReferencia);

        long ObterProximaSequenciaComandaAutoatendimento(string sequenciaComandaAutoatendimentoReferencia);
    }
}
