/*
 * Handles two fueling events by looking up the company product of the fueling's product and adding
 * a fuel stock quantity entry to the stock write repository. A registered fueling first receives
 * the product's current stock quantity through SetarTemEstoque and then adds an
 * EstoqueQuantidadeCombustivelSaida. A returned fueling adds an
 * EstoqueQuantidadeCombustivpelriNorno. Both handlers share the two injected repositories and keep
 * no other state.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using Domain.Core;
    using Domain.Core.Events;
    using Infrastructure.Crosscutting.Attribute;
    using MongoDB.Bson;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Events;

    [DoNotVirtualize]
    public class EstoqueQuantidadeCombustivelHandler : IDomainEventHandler<RegistrouAbastecimentoEvent>, IDomainEventHandler<RetornouAbastecimentoEvent>
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;

        public EstoqueQuantidadeCombustivelHandler(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IEstoqueRepositoryWrite estoqueRepositoryWrite)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
        }

        public void Handle(RegistrouAbastecimentoEvent domainEvent)
        {
            var registroAbastecimento = domainEvent.RegistroAbastecimento;
            var abastecimento = registroAbastecimento.Abastecimento;
            // The `as` cast gives null when the record found is not a ProdutoEmpresa. The next
            // lines dereference it with no check, so the product id must resolve to a
            // ProdutoEmpresa.
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(abastecimento.IdProduto)) as ProdutoEmpresa;
            // The quantity is read from the loaded product before the exit entry below is added.
            abastecimento.SetarTemEstoque(produtoEmpresa.Estoque.Quantidade);
            // EstoqueReferencia fills both reference arguments, and the default ObjectId fills the
            // last one. The cast types the argument as the base EstoqueQuantidadeCombustivel for
            // Add.
            _estoqueRepositoryWrite.Add((EstoqueQuantidadeCombustivel)new EstoqueQuantidadeCombustivelSaida(registroAbastecimento, produtoEmpresa.EstoqueReferencia, produtoEmpresa.EstoqueReferencia, default(ObjectId)));
        }

        public void Handle(RetornouAbastecimentoEvent domainEvent)
        {
            var registroAbastecimento = domainEvent.RegistroAbastecimento;
            var abastecimento = registroAbastecimento.Abastecimento;
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(abastecimento.IdProduto)) as ProdutoEmpresa;
            // This uses the same constructor arguments as the registration handler, but it has no
            // SetarTemEstoque step.
            var estoqueQuantidadeCombustivpelriNorno = new EstoqueQuantidadeCombustivpelriNorno(registroAbastecimento, produtoEmpresa.EstoqueReferencia, produtoEmpresa.EstoqueReferencia, default(ObjectId));
            _estoqueRepositoryWrite.Add((EstoqueQuantidadeCombustivel)estoqueQuantidadeCombustivpelriNorno);
        }
    }
}
