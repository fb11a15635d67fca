/*
 * Holds one item of a delivery order: code, description, quantity, unit price, stored totals for
 * the item, its discount and other expenses, a cancellation flag, its add-ons and a printer
 * reference. Every value comes in through the full constructor; the parameterless constructor
 * leaves all of them at null or zero, and because the setters are protected only subclasses can
 * fill such an instance. The only derived value is TotalAdicionais, which asks each add-on for its
 * total at this item's quantity and adds the results on every read. Total is stored exactly as
 * given and is never recomputed from Preco and Quantidade here.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemEntregaDelivery
    {
        string _codigoInterno;
        string _descricao;
        decimal _quantidade;
        string _observacao;
        decimal _preco;
        decimal _total;
        decimal _totalDescontoItem;
        decimal _totalOutrasDespesasItem;
        bool _cancelado;
        /// <summary>
        /// Stored as the caller's sequence reference; TotalAdicionais walks it again on each read,
        /// so a sequence whose contents change will change that total too.
        /// </summary>
        IEnumerable<AuxiliaresAgg.Restaurantes.ItemMesaContaAdicional> _adicionais;
        string _impressoraReferencia;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemEntregaDelivery()
        {
        }

        /// <summary>
        /// Parameter order does not follow the property order: totalOutrasDespesas comes before
        /// desconto, and both are decimal, so a caller that swaps them still compiles but fills the
        /// wrong properties.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemEntregaDelivery(string codigoInterno, string descricao, decimal quantidade, string observacao, decimal preco, decimal total, decimal totalOutrasDespesas, decimal desconto, bool cancelado, IEnumerable<AuxiliaresAgg.Restaurantes.ItemMesaContaAdicional> adicionais, string impressoraReferencia)
        {
            CodigoInterno = codigoInterno;
            Descricao = descricao;
            Quantidade = quantidade;
            Observacao = observacao;
            Preco = preco;
            Total = total;
            // The desconto parameter feeds TotalDescontoItem, and the totalOutrasDespesas
            // parameter given just before it feeds TotalOutrasDespesasItem on the next line.
            TotalDescontoItem = desconto;
            TotalOutrasDespesasItem = totalOutrasDespesas;
            Cancelado = cancelado;

            // May be null; TotalAdicionais handles that case by returning zero.
            Adicionais = adicionais;
            ImpressoraReferencia = impressoraReferencia;
        }

        public virtual string CodigoInterno
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _codigoInterno; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _codigoInterno = value; }
        }

        public virtual string Descricao
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _descricao; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _descricao = value; }
        }

        public virtual decimal Quantidade
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _quantidade; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _quantidade = value; }
        }

        public virtual string Observacao
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _observacao; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _observacao = value; }
        }

        public virtual decimal Preco
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _preco; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _preco = value; }
        }

        public virtual decimal Total
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _total; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _total = value; }
        }

        public virtual decimal TotalDescontoItem
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _totalDescontoItem; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _totalDescontoItem = value; }
        }

        public virtual decimal TotalOutrasDespesasItem
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _totalOutrasDespesasItem; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _totalOutrasDespesasItem = value; }
        }

        public virtual bool Cancelado
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _cancelado; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _cancelado = value; }
        }

        public virtual IEnumerable<AuxiliaresAgg.Restaurantes.ItemMesaContaAdicional> Adicionais
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _adicionais; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _adicionais = value; }
        }

        /// <summary>
        /// Read-only and computed on each access, so it always reflects the current Adicionais and
        /// Quantidade; Cancelado is not consulted, so a cancelled item still reports its add-on
        /// total.
        /// </summary>
        public virtual decimal TotalAdicionais
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Only when IsNotNull reports the sequence present are the add-ons summed; an
                // empty sequence sums to zero.
                if (Adicionais.IsNotNull())
                    return Adicionais.Sum(a => a.ObterValorTotal(this.Quantidade));
                // Covers a null Adicionais, such as on an instance made with the parameterless
                // constructor.
                return decimal.Zero;
            }
        }

        public virtual string ImpressoraReferencia
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _impressoraReferencia; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _impressoraReferencia = value; }
        }
    }
}
