/*
 * Declares a WCF service contract of thirteen Task-returning queries, each declaring
 * ApplicationServiceError as its typed fault. Twelve take dataInicial and dataFinal as their first
 * two parameters, while ObterMovimentacoesCtrc takes its person reference first. Many filters are
 * plain ints or CodigoDescricaoDto values whose accepted contents the contract does not restrict.
 * WCF names request elements after parameters, so renaming a parameter changes the message shape
 * for clients built from earlier metadata.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IMovimentacaoEntradaRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ManifestacaoDestinatarioDto>> ObterManifestacoesDestinatario(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoCtrcDto>> ObterMovimentacoesCtrc(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoPorPessoaDto>> ComprasPorFornecedor(DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltro, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensComprados(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int codigoTipoItem, bool consolidado, int codigoTipoFiltro, string produtoServicoReferencia);

        /// <summary>
        /// Shares its first five parameters, in order, with ObterItensCompradosPorLinha and differs
        /// only in the final marcaReferencia; unlike ObterItensComprados it has no codigoTipoItem
        /// and names its filter int codigoTipoFiltroData.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosPorMarca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string marcaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosPorLinha(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string linhaReferencia);

        /// <summary>
        /// classeTerapeuticaDto arrives as a CodigoDescricaoDto, and the date filter int is named
        /// codigoFiltroData, not codigoTipoFiltroData as in the neighbouring operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MedicamentoControladoMovimentadoDto>> MedicamentosControladosComprados(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto classeTerapeuticaDto, bool consolidado, int codigoFiltroData);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<FornecedorProdutosComercializadosDto> ProdutosComercializadosPorFornecedor(DateTime dataInicial, DateTime dataFinal, string fornecedorReferencia, CodigoDescricaoDto ordenacao, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EntradaSubstituicaoTributariaPorProdutoDto>> ObterEntradasSubstituicaoTributariaPorProduto(DateTime dataInicial, DateTime dataFinal, bool mostrarDetalhes);

        /// <summary>
        /// Besides ObterManifestacoesDestinatario, the only operation here taking just the date
        /// pair; it returns one DocumentosAuxiliaresPorPeriodoDto rather than a list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DocumentosAuxiliaresPorPeriodoDto> PedidosCompraPendentePorVencimento(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// ncms is the only collection parameter in this contract; the client-side serializer
        /// enumerates it when the request is sent, so it must be a finished sequence by then.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto>> ProdutosCompradosPorNcms(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> ncms);

        /// <summary>
        /// Infrastructure.Crosscutting.Enum.TipoProdutoServico resolves through the enclosing
        /// MelriRa namespace, since this file has no using directive for that Enum namespace.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosComDadosPessoa(DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado, int naturezaOperacao, string pessoaReferencia, string produtoServicoReferencia);

        /// <summary>
        /// Its nine parameters are ordered differently from ObterItensCompradosComDadosPessoa:
        /// naturezaOperacao moves last, and origemMovimentacao and situacaoMovimentacao are added
        /// around produtoServicoReferencia.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosPorPessoa(DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado, string pessoaReferencia, int origemMovimentacao, string produtoServicoReferencia, CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao);
    }
}
