/*
 * Base for payment lines in a sale. Subclasses supply the species, its EspeciePagamento and a
 * position, and the amount builds up through SomarValor until Zerar resets it. Emitir hands the
 * line to a callback at most once, and only while its amount is not zero.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Agenda;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public abstract class ItemPagamentoViewModel : BindableBase, IItemPagamento
    {
        public bool Emitido { get; protected set; }

        public abstract string Especie { get; }

        /// <summary>
        /// Subclasses override this when their species has its own code; otherwise 99 is reported.
        /// </summary>
        public virtual int CodigoSat
        {
            get { return 99; }
        }

        public virtual string Descricao
        {
            get { return EspeciePagamento.Descricao; }
        }

        public virtual decimal Valor
        {
            get
            {
                return GetProperty(() => Valor);
            }
            protected set
            {
                SetProperty(() => Valor, value);
            }
        }

        public virtual void SomarValor(decimal valor)
        {
            Valor += valor;
        }

        public virtual void Zerar()
        {
            Valor = decimal.Zero;
        }

        public override string ToString()
        {
            // Formats with two decimals, so a species "Dinheiro" with 12.5 shows as "Dinheiro:
            // 12.50".
            return $"{Especie}: {Valor:n2}";
        }

        public void Emitir(Action<ItemPagamentoViewModel> action)
        {
            // A zero line is skipped without being marked, so it can still be emitted later once a
            // value is added.
            if (Valor == decimal.Zero || Emitido) return;

            action(this);

            // Set only after the callback returns, so if the action throws, the line stays
            // unemitted and a retry runs it again.
            Emitido = true;
        }

        public abstract EspeciePagamento EspeciePagamento { get; }

        public abstract int EspeciePagamentoPosicionar { get; }
    }
}
