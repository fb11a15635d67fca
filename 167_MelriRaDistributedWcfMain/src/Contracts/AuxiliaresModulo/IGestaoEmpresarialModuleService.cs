/*
 * Declares a WCF service contract of eleven query operations. Each takes the same PesquisaDto
 * filter and returns a collection of its own DTO type, covering movements and their items, chart
 * data, accounts, payments, receipts, products and services, people and electronic transport
 * documents. Every operation is synchronous, unlike most contracts in these files. The server
 * therefore holds a thread for each whole query, and each operation declares
 * ApplicationServiceError as its typed fault.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// This is the only contract in these files marked [NoProtected] instead of [Protected]. What
    /// the attribute changes is defined in the core attributes namespace, so look there before
    /// switching it.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface IGestaoEmpresarialModuleService
    {
        /// <summary>
        /// WCF serializes an IEnumerable result as a collection after the method has returned. A
        /// lazily evaluated sequence is therefore enumerated during serialization, and any
        /// exception it raises surfaces outside the method body.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MovimentacaoGestaoEmpresarialDto> ObterMovimentacoes(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemMovimentacaoDto> ObterItensMovimentacoes(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MovimentacaoGraficoDto> ObterMovimentacoesParaGraficos(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AbastecimentoResumoDto> ObterAbastecimentos(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ContaMovimentacaoDto> ObterContasMovimentacoes(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PagamentoGestaoEmpresarialDto> ObterPagamentos(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<RecebimentoGestaoEmpresarialDto> ObterRecebimentos(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> ObterPagamentosRecebimentos(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PessoaResumoDto> ObterPessoas(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ConhecimentoTransporteEletronicoDto> ObterConhecimentosTransporteEletronico(PesquisaDto pesquisaDto);
    }
}
