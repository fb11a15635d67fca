/*
 * Holds the items of a benefit. ComItens stores the items on the current instance and also returns
 * a new instance carrying them, so either object can be used afterwards.
 */
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
{
    public class Beneficio
    {
        public Beneficio() { }

        public Beneficio(IEnumerable<Item> itens)
        {
            this.Itens = itens;
        }

        public IEnumerable<Item> Itens { get; protected set; }

        public static Beneficio Criar()
        {
            return new Beneficio();
        }

        public Beneficio ComItens(IEnumerable<Item> itens)
        {
            this.Itens = itens;
            return this.Build();
        }

        public Beneficio Build()
        {
            return new Beneficio(this.Itens);
        }
    }
}
