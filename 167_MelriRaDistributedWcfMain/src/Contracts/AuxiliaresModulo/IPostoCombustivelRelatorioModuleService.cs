/*
 * Declares the WCF contract for abastecimento report queries filtered by frentista, bico or
 * period, plus perdas e ganhos summaries, afericoes and tanques. Every operation returns a Task
 * and lists ApplicationServiceError as its typed fault.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IPostoCombustivelRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AbastecimentoRelatorioDto>> ObterAbastecimentosPorFrentista(string frentistaReferencia, string bicoReferencia, DateTime dataHoraInicial, DateTime dataHoraFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoPerdasGanhosDto> ObterResumoPerdasGanhos(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// The fully qualified name selects the AbastecimentoDto in Movimentacoes.Relatorios, not
        /// the Movimentacoes.AbastecimentoDto that IPostoCombustivelModuleService returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.AbastecimentoDto>> ObterAbastecimentosPorBico(string bicoReferencia, DateTime dataHoraInicial, DateTime dataHoraFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RelatorioAbastecimentosDto> ObterAfericoes(string bicoReferencia, DateTime dataHoraInicial, DateTime dataHoraFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioVolumeRegistradoFaturadoDto>> ObterVolumesRegistradosEFaturados(DateTime dataHoraInicial, DateTime dataHoraFinal);

        /// <summary>
        /// Takes bicoReferencia after the two dates, unlike ObterAbastecimentosPorBico and
        /// ObterAfericoes, so callers passing arguments by position must follow this order.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioMovimentacaoAbastecimentoDto>> ObterMovimentacoesPorAbastecimento(DateTime dataHoraInicial, DateTime dataHoraFinal, string bicoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TanqueDto>> ObterTanques();
    }
}
