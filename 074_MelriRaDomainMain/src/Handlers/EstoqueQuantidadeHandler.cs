/*
 * Applies two stock events to the repositories. For an effective fiscal-document movement, it
 * stores the movement's quantities. It stops if the product is a Composicao. Otherwise it records
 * the movement in physical stock and, for exit movements that carry a vasilhame reference, adds a
 * negated-quantity adjustment to that vasilhame product's stock. An AjustouEstoqueEvent is passed
 * as a single-item list to MovimentarEstoque. The early returns set how far each movement goes
 * through these steps.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using System.Collections.Generic;
    using System.Linq;

    using Domain.Core;
    using Domain.Core.Events;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting.Helper;
    using MongoDB.Bson;
    using Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
    using Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Events.CadastrosEv;
    using Domain.Main.Events.MovimentacoesEv;

    [DoNotVirtualize]
    public class EstoqueQuantidadeHandler : IDomainEventHandler<EfetivouEstoqueMovimentacaoItemDocumentoFiscal>, IDomainEventHandler<AjustouEstoqueEvent>
    {
        private readonly IEstoqueRepositoryWrite _estoqueRepository;
        private readonly IEstoqueFisicoQuantidadeRepositoryWrite _estoqueFisicoQuantidadeRepositoryWrite;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public EstoqueQuantidadeHandler(IEstoqueRepositoryWrite estoqueRepository, IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite, IProdutoServicoRepositoryRead produtoServicoRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _estoqueRepository = estoqueRepository;
            _estoqueFisicoQuantidadeRepositoryWrite = estoqueFisicoQuantidadeRepositoryWrite;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        public void Handle(EfetivouEstoqueMovimentacaoItemDocumentoFiscal domainEvent)
        {
            var estoqueMovimentacao = domainEvent.Entity;
            // Quantities are stored before the Composicao check, so compositions still get their
            // quantity entries.
            _estoqueRepository.Add(estoqueMovimentacao.Quantidades);

            // A Composicao product stops here, so it skips both the physical-stock update and the
            // vasilhame adjustment.
            if (HelperObject.Is<Composicao>(_produtoServicoRepositoryRead.GetById(estoqueMovimentacao.ProdutoReferencia)))
            {
                return;
            }

            _estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueMovimentacao(estoqueMovimentacao);

            // A movement with no vasilhame reference ends after the physical-stock update.
            if (HelperString.IsNullOrEmpty(estoqueMovimentacao.VasilhameReferencia))
            {
                return;
            }

            var naturezaOperacao = estoqueMovimentacao.NaturezaOperacao;
            // Only a non-null operation nature whose base type is Saida continues to the vasilhame
            // adjustment.
            if (naturezaOperacao == null || naturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.Saida)
            {
                return;
            }

            // The reference string is parsed into an ObjectId, used to look up the company product
            // by Id, and converted to ProdutoEmpresa.
            var produtoEmpresa = HelperObject.To<ProdutoEmpresa>(_produtoServicoEmpresaRepositoryRead.GetOneBy<ObjectId>(x => x.Id, HelperObjectId.TryParseReferencia(estoqueMovimentacao.VasilhameReferencia)));
            var estoque = produtoEmpresa.Estoque;
            // Only the first quantity entry is used, and its sign is flipped. For example, 5
            // becomes -5. First throws if Quantidades is empty.
            var quantidadeInformada = estoqueMovimentacao.Quantidades.First().Quantidade * decimal.MinusOne;
            var estoqueQuantidadeAjusteVasilhame = EstoqueQuantidadeAjusteVasilhame.Criar(estoque, quantidadeInformada);
            _estoqueRepository.AdicionarQuantidadeVasilhame(estoqueQuantidadeAjusteVasilhame);
        }

        public void Handle(AjustouEstoqueEvent domainEvent)
        {
            // The entity must be an EstoqueQuantidade, or the cast throws. It is wrapped in a
            // one-element list for MovimentarEstoque.
            _estoqueRepository.MovimentarEstoque(new List<EstoqueQuantidade> { (EstoqueQuantidade)domainEvent.Entity });
        }
    }
}
