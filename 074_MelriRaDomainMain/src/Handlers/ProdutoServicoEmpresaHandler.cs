/*
 * After a branch (Filial) is added, copies the company's product and service records to that new
 * branch through the write repository.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ProdutoServicoEmpresaHandler : IDomainEventHandler<DepoisAdicionarEntityEvent<Filial>>
    {
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;

        public ProdutoServicoEmpresaHandler(IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite)
        {
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
        }

        public void Handle(DepoisAdicionarEntityEvent<Filial> domainEvent)
        {
            // The handler does nothing else with the branch. Any exception from the repository
            // call propagates to the event's publisher.
            _produtoServicoEmpresaRepositoryWrite.ReplicarProdutoServicoEmpresaFilial(domainEvent.Entity);
        }

    }
}
