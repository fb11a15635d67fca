/*
 * Base for processors that gather item strategies from a document and combine them into one
 * result: the constructor lets the subclass add strategies, and Obter asks the subclass for the
 * result only when at least one strategy was added.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy
{
    public abstract class Processor<TDocumento, TFacade, TItemFacade>
    {
        protected readonly List<IStrategy<TItemFacade>> Lista;

        protected Processor(TDocumento movimentacao)
        {
            Lista = new List<IStrategy<TItemFacade>>();

            // A null document adds no strategies, so Obter later returns default(TFacade) without
            // calling ObterResultado.
            if (movimentacao == null)
            {
                return;
            }

            AdicionarEstrategias(movimentacao);
        }

        public Processor()
        {
        }

        protected abstract void AdicionarEstrategias(TDocumento documento);

        protected virtual void Adicionar(IStrategy<TItemFacade> movimentacaoReferenciadaStrategy)
        {
            if (movimentacaoReferenciadaStrategy.IsNull())
            {
                return;
            }

            Lista.Add(movimentacaoReferenciadaStrategy);
        }

        public virtual TFacade Obter()
        {
            return !Lista.Any() ? default(TFacade) : ObterResultado();
        }

        protected abstract TFacade ObterResultado();
    }
}
