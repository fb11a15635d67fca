/*
 * Declares the entry-movement service on top of the generic movement, reference add/update and
 * advanced-search contracts for MovimentacaoBaseDto. It adds stock-check movement builders, an XML
 * download confirmation, DANFE printing, purchase suggestions and a status change, and each
 * operation can fail with ApplicationServiceError.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Filtros;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface IMovimentacaoEntradaModuleService : IMovimentacaoService<MovimentacaoBaseDto>,
                                                         IReferenciaAdicionarService<MovimentacaoBaseDto>,
                                                         IReferenciaAtualizarService<MovimentacaoBaseDto>, 
                                                         IPesquisaAvancadaService
    {
        /// <summary>
        /// Takes product entries that pair a string key with an EstoqueDto, plus a CFOP reference,
        /// a transfer price type and a movement type, and returns a sequence of strings. The next
        /// operation takes the same four inputs but returns one MovimentacaoDto instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> ObterMovimentacoesConferenciaEstoque(
            IEnumerable<System.Tuple<string, EstoqueDto>> produtos,
            string cfopReferencia,
            TipoPrecoTransferencia tipoPrecoTransferencia,
            TipoMovimentacao tipoMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> ObterMovimentacaoConferenciaEstoque(IEnumerable<System.Tuple<string, EstoqueDto>> produtos,
                                                                  string cfopReferencia,
                                                                  TipoPrecoTransferencia tipoPrecoTransferencia,
                                                                  TipoMovimentacao tipoMovimentacao);

        /// <summary>
        /// This operation is synchronous: the access key goes in as a string and a string result
        /// comes back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        string ConfirmarOperacaoDownloadXml(string chaveAcesso);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImpressaoDFeDto> ObterDanfeParaImpressaoAsync(string idSequencial);

        /// <summary>
        /// The date range and three integer settings (safety stock, purchase frequency and freight
        /// days) are passed as plain values. Four string references follow, and the mostrarProdutos
        /// choice travels as a CodigoDescricaoDto rather than as an enum or bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<SugestaoCompraDto>> ObterSugestaoCompra(System.DateTime dataInicial, System.DateTime dataFinal,
            int estoqueSeguranca, int frequenciaCompra, int diasFrete,
            string produtoReferencia,
            string marcaReferencia,
            string subGrupoReferencia,
            string localizacaoReferencia, CodigoDescricaoDto mostrarProdutos);

        /// <summary>
        /// Returns a MovimentacaoDto rather than void, so the client receives the movement the
        /// server sends back after the change.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto);
    }
}
