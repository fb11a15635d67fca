/*
 * Reacts to three stock domain events by saving stock state through the stock write repository. A
 * movement-commit event sends its base stock straight to a structural update. A movement-reset
 * event reloads the stock and gathers its quantity records, leaving out movement and reservation
 * kinds. The stock then resets itself from those records, and the result is saved. The three read
 * repositories are only queried here.
 */
using MelriRa.Domain.Main.Events;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MongoDB.Driver;
using IndustriasNS = MelriRa.Domain.Main.Aggregates.IndustriasAgg;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class AtualizarEstoqueHandler :
        IDomainEventHandler<EfetivouEstoqueBaseMovimentacaoEvent>,
        IDomainEventHandler<ResetouEstoqueMovimentacaoEvent>,
        IDomainEventHandler<ResetouEstoqueFisicoEvent>
    {
        private readonly IEstoqueRepositoryWrite _estoqueRepository;
        private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
        private readonly IRepositoryRead<EstoqueQuantidade> _estoqueQuantidadeRepositoryRead;
        private readonly IRepositoryRead<IndustriasNS.EstoquesFisico.EstoqueFisicoQuantidade> _estoqueFisicoQuantidadeRepositoryRead;

        public AtualizarEstoqueHandler(
            IEstoqueRepositoryWrite estoqueRepository,
            IRepositoryRead<Estoque> estoqueRepositoryRead,
            IRepositoryRead<EstoqueQuantidade> estoqueQuantidadeRepositoryRead,
            IRepositoryRead<IndustriasNS.EstoquesFisico.EstoqueFisicoQuantidade> estoqueFisicoQuantidadeRepositoryRead)
        {
            _estoqueRepository = estoqueRepository;
            _estoqueRepositoryRead = estoqueRepositoryRead;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _estoqueFisicoQuantidadeRepositoryRead = estoqueFisicoQuantidadeRepositoryRead;
        }

        /// <summary>
        /// Nothing is reloaded: the stock object carried by the event is saved as it is.
        /// </summary>
        public void Handle(EfetivouEstoqueBaseMovimentacaoEvent domainEvent)
        {
            _estoqueRepository.UpdateEstrutura(domainEvent.EstoqueBase);
        }

        public void Handle(ResetouEstoqueMovimentacaoEvent domainEvent)
        {
            var estoque = _estoqueRepositoryRead.GetById(domainEvent.IdEstoque);

            // Matches quantity records whose parent reference equals the loaded stock's id. The
            // event must name an existing stock, because `estoque.Id` is read directly.
            var specEstoque = new DirectSpecification<EstoqueQuantidade>(x => x.EstoqueReferenciaParent.Equals(estoque.Id));
            // Leaves out movement and reservation quantities so the reset sees only the other
            // quantity kinds. This spec and the one above are combined with AND.
            var specSemMovimentacaoReserva = new DirectSpecification<EstoqueQuantidade>(
                x => !(x is EstoqueQuantidadeMovimentacao) && !(x is EstoqueQuantidadeReserva));

            var estoqueQuantidades =
                _estoqueQuantidadeRepositoryRead.Find(new AndSpecification<EstoqueQuantidade>(specEstoque, specSemMovimentacaoReserva));

            // The in-memory aggregate must be reset before `Reset` saves it, so the saved state
            // reflects the filtered quantities.
            estoque.Resetar(estoqueQuantidades);

            _estoqueRepository.Reset(estoque);
        }


        public void Handle(ResetouEstoqueFisicoEvent domainEvent)
        {
            // Looks up the event's id in the physical-stock quantity repository, then queries
            // quantity records whose `Estoque.Id` equals that record's `Id`.
            var estoque = _estoqueFisicoQuantidadeRepositoryRead.GetById(domainEvent.IdEstoque);

            var specEstoque = new DirectSpecification<IndustriasNS.EstoquesFisico.EstoqueFisicoQuantidade>(
                x => x.Estoque.Id.Equals(estoque.Id));

            _estoqueFisicoQuantidadeRepositoryRead.Find(specEstoque);
        }
    }
}
