/*
 * Reacts to PersistiuEmitenteDomainEvent by having the product/service write repository add two
 * properties, DiasPrimeiroContatoPosVenda and PercentualCashback. The event's contents are not
 * read.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ProdutoServicoHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;

        public ProdutoServicoHandler(IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite)
        {
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // These calls run in this order, and the second runs only if the first returns without
            // throwing.
            _produtoServicoRepositoryWrite.AdicionarPropriedadeDiasPrimeiroContatoPosVenda();
            _produtoServicoRepositoryWrite.AdicionarPropriedadePercentualCashback();
        }
    }
}
