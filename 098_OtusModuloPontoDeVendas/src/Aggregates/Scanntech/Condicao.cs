/*
 * Holds the items and payment forms of a condition. Each Com method writes on the current instance
 * and returns a Build copy holding both fields. So Criar().ComItens(a).ComFormasPagamento(b) ends
 * with Itens a and FormasPagamento b, since the second call works on the copy that already holds
 * a.
 */
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
{
    public class Condicao
    {
        public Condicao() { }

        public Condicao(IEnumerable<Item> itens, IEnumerable<FormaPagamento> formasPagamento)
        {
            this.Itens = itens;
            this.FormasPagamento = formasPagamento;
        }

        public IEnumerable<Item> Itens { get; protected set; }

        public IEnumerable<FormaPagamento> FormasPagamento { get; protected set; }

        public static Condicao Criar()
        {
            return new Condicao();
        }

        public Condicao ComItens(IEnumerable<Item> itens)
        {
            this.Itens = itens;
            return this.Build();
        }

        public Condicao ComFormasPagamento(IEnumerable<FormaPagamento> formasPagamento)
        {
            this.FormasPagamento = formasPagamento;
            return this.Build();
        }

        public Condicao Build()
        {
            return new Condicao(this.Itens, this.FormasPagamento);
        }
    }
}
