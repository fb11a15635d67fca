/*
 * Declares a WCF contract of read-only history queries about a single person reference, kept apart
 * from IPessoaModuleService and marked NoProtected instead of Protected. Every operation is
 * task-based. Except for ObterOutrasInformacoes, each takes the person reference plus an initial
 * and final date and returns a collection of DTOs drawn from movement, commission, product,
 * service or contract data. Faults carry ApplicationServiceError detail, as in the other module
 * contracts.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [NoProtected]
    public interface IPessoaOutrasInformacoesModuleService
    {
        /// <summary>
        /// This is the only query here without a date range, and it returns a single
        /// PessoaOutrasInformacoesDto instead of a collection.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PessoaOutrasInformacoesDto> ObterOutrasInformacoes(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// The vendedor and tecnico movement queries share HistoricoMovimentacaoVendedorTecnicoDto
        /// as their element type, so a client can handle both results with the same code.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ComissaoDto>> ObterHistoricosComissaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoAcumuladoProdutoDto>> ObterHistoricosProdutosVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoAcumuladoProdutoServicoDto>> ObterHistoricosServicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<GestaoContratoDto>> ObterContratosPorPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
    }
}
