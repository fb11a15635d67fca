/*
 * A payment item in a self-referencing generic pattern that wraps an inner payment item T of type
 * TItemPagamento. Species, payment species and position are read from T. Fluent Com* setters
 * attach the left and right selectors and the session service, and each returns the concrete
 * subtype. SomarValor needs the left selector set first: it sends the amount through the
 * totalization panel, adds the result to T and mirrors T.Valor. Zerar clears this item and T
 * together.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using System.Windows;

    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    using Otus.Infraestrutura.Interfaces;
    using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

    public class ItemPagamentoRestaurante<TItemPagamentoRestaurante, TItemPagamento> : ItemPagamentoViewModel
        where TItemPagamentoRestaurante : ItemPagamentoRestaurante<TItemPagamentoRestaurante, TItemPagamento>, new()
        where TItemPagamento : ItemPagamentoViewModel, new()
    {
        /// <summary>
        /// The inner payment item, created in the constructor and kept for the object's lifetime.
        /// </summary>
        protected TItemPagamento T;

        public ItemPagamentoRestaurante()
        {
            T = new TItemPagamento();
        }

        public Seletor<IPainel> SeletorEsquerdo { get; protected set; }

        public Seletor<IPainel> SeletorDireito { get; protected set; }

        public ISessaoService SessaoService { get; protected set; }

        public TItemPagamentoRestaurante ComSeletorEsquerdo(Seletor<IPainel> seletor)
        {
            SeletorEsquerdo = seletor;
            // The cast succeeds only when the concrete class passes itself as
            // TItemPagamentoRestaurante; otherwise it returns null.
            return this as TItemPagamentoRestaurante;
        }

        public virtual TItemPagamentoRestaurante ComSeletorDireito(Seletor<IPainel> seletor)
        {
            SeletorDireito = seletor;
            return this as TItemPagamentoRestaurante;
        }

        public virtual TItemPagamentoRestaurante ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;
            return this as TItemPagamentoRestaurante;
        }

        public override void SomarValor(decimal valor)
        {
            // The panel's AdicionarValor decides the amount actually added to T, and Valor is then
            // copied from T so the two stay equal.
            T.SomarValor(SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>().AdicionarValor(valor, this));
            Valor = T.Valor;
        }

        public override void Zerar()
        {
            // Both must be reset; resetting only this item would leave T holding its old total.
            base.Zerar();
            T.Zerar();
        }

        public override string Especie
        {
            get { return T.Especie; }
        }

        public override MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamento EspeciePagamento
        {
            get { return T.EspeciePagamento; }
        }

        public override int EspeciePagamentoPosicionar
        {
            get { return T.EspeciePagamentoPosicionar; }
        }

        /// <summary>
        /// Uses the new() constraint, so the concrete subtype needs a public parameterless
        /// constructor.
        /// </summary>
        public static TItemPagamentoRestaurante Criar()
        {
            return new TItemPagamentoRestaurante();
        }
    }
}
