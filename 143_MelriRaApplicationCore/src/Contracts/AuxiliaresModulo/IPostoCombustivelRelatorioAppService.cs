/*
 * Declares the fuel station report contract. Every member is asynchronous and takes an idEmpresa
 * string. It covers fuelings by attendant or nozzle, a loss and gain summary, calibrations,
 * registered versus invoiced volumes, movements per fueling and tanks.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IPostoCombustivelRelatorioAppService
    {
        /// <summary>
        /// Takes dataHoraFinal before dataHoraInicial, as does ObterAbastecimentosPorBico, while
        /// ObterAfericoes and the later methods take the initial date first. Positional callers
        /// must follow each method's order.
        /// </summary>
        Task<IEnumerable<AbastecimentoRelatorioDto>> ObterAbastecimentosPorFrentista(string pessoaReferencia , string bicoReferencia,
            DateTime dataHoraFinal, DateTime dataHoraInicial, string idEmpresa);
        Task<ResumoPerdasGanhosDto> ObterResumoPerdasGanhos(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosPorBico(string bicoReferencia, DateTime dataHoraFinal,
         DateTime dataHoraInicial, string idEmpresa);
        Task<RelatorioAbastecimentosDto> ObterAfericoes(string bicoReferencia, DateTime dataHoraInicial, DateTime dataHoraFinal,
             string idEmpresa);
        Task<IEnumerable<RelatorioVolumeRegistradoFaturadoDto>> ObterVolumesRegistradosEFaturados(DateTime dataHoraInicial,
            DateTime dataHoraFinal, string idEmpresa);

        Task<IEnumerable<RelatorioMovimentacaoAbastecimentoDto>> ObterMovimentacoesPorAbastecimento(DateTime dataHoraInicial
            , DateTime dataHoraFinal, string bicoReferencia, string idEmpresa);
        Task<IEnumerable<TanqueDto>> ObterTanques(string idEmpresa);
    }
}
