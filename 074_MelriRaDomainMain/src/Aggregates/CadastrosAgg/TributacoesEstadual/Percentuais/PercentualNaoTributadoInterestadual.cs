/*
 * Supplies the interstate, internal and poverty-fund figures for a non-taxed interstate item, with
 * every base and value amount fixed at zero. Only the interstate ICMS rate and the partition
 * percentage are looked up, through PercentualInterestadualService, on each read.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualNaoTributadoInterestadual : PercentualNaoTributado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            get { return Decimal.Zero; }
        }

        /// <summary>
        /// Both rates default to zero, and only this class or a subclass can assign them.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal PercentualInterno { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get { return Decimal.Zero; }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            // The explicit cast throws InvalidCastException when Item is a non-null object that
            // does not implement IItemDocumentoAuxiliarProduto.
            get { return PercentualInterestadualService.ObterPercentualInterestadual((IItemDocumentoAuxiliarProduto)Item); }
        }

        public virtual decimal PercentualPartilha
        {
            // The partition percentage is looked up from the item's date and time alone.
            get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get { return Decimal.Zero; }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            get { return Decimal.Zero; }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            get { return Decimal.Zero; }
        }

        public PercentualNaoTributadoInterestadual()
        {
        }
    }
}
