/*
 * Declares the WCF operations for settling and reversing records. ObterQuitacaoDto returns the
 * QuitacaoDto that Quitar takes and answers with a QuitadoDto. Other operations read installment
 * history over a date range and load records by id. Every operation declares
 * ApplicationServiceError as its fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [Protected]
    [ServiceContract]
    public interface IPagamentoRecebimentoQuitacaoService<TDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        QuitadoDto Quitar(QuitacaoDto quitacaoDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaPessoaPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PagamentoRecebimentoDto> ObterPorId(params string[] ids);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        QuitacaoDto ObterQuitacaoDto();
        /// <summary>
        /// This returns void, not Task, so WCF treats it as synchronous and the caller waits for
        /// the request-reply call to end.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void EstornarAsync(TDto dto);
    }
}
