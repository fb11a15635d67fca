/*
 * Adds purchase operations on top of the CRUD movement contract for MovimentacaoDto. It combines
 * one asynchronous price-formation lookup with synchronous calls: a product listing for a
 * movement, an invoice check and a price history query over a set of references.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface ICompraModuleService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<FormacaoPrecovendaDto> ObterItensFormacaoPrecoVendaAsync(string idMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaMovimentacao(MovimentacaoBaseDto dto);

        /// <summary>
        /// This returns void, so the outcome of the check reaches the client only as normal
        /// completion or as the declared ApplicationServiceError fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void VerificarNotaJaCadastrada(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemPrecoVendaDto> ObterPrecoVendaHistorico(IEnumerable<string> produtoServicoEmpresaReferencias);
    }
}
