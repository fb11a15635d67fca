/*
 * Payment entry for detailed vouchers. SomarValor stores the entered amount and opens the
 * voucher-type search panel, CalcularValorPago caps the paid amount at what remains, and Adicionar
 * records a TipoDeVale stamped with both figures. Valor and ValorPago are sums over the recorded
 * voucher types, so the totals come only from that list.
 */
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class ValeDetalhadoViewModel : ItemPagamentoViewModel, IValeDetalhado
    {
        #region Construtores

        public static ValeDetalhadoViewModel Criar() => new ValeDetalhadoViewModel();

        #endregion

        #region Fluent

        public ValeDetalhadoViewModel ComValor(decimal valor)
        {
            Valor = valor;

            return new ValeDetalhadoViewModel { Seletor = this.Seletor, Valor = this.Valor };
        }

        /// <summary>
        /// Sets the selector on this instance but returns a new instance with the same selector and
        /// value, so callers must keep the returned object.
        /// </summary>
        public ValeDetalhadoViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;

            return new ValeDetalhadoViewModel { Seletor = seletor, Valor = this.Valor };
        }

        #endregion

        #region Metodos Logicos

        private decimal _valor = 0;

        public override void SomarValor(decimal valor)
        {
            // Only stored here. Adicionar later applies it to the next voucher type, and the
            // property-changed raise lets bindings reread the summed Valor.
            this._valor = valor;
            Seletor.Selecionar<PainelBuscaTipoDeVale, PainelTotalizacaoEmissorBase>();

            RaisePropertyChanged(() => Valor);
        }

        private decimal _valorPago;

        public void CalcularValorPago(decimal valorInformado, decimal valorRestante)
        {
            // Caps at the remainder: informed 50 with 30 remaining stores 30, while informed 20
            // stores 20.
            this._valorPago = valorInformado > valorRestante ? valorRestante : valorInformado;
        }

        public void Adicionar(TipoDeVale tipoDeVale)
        {
            if (tipoDeVale == null)
                return;

            // Each added voucher type takes the last values from SomarValor and CalcularValorPago.
            // A null voucher type was already ignored above.
            TiposDeVale.Add(tipoDeVale.SomarValor(_valor).SetarValorPago(_valorPago));
        }

        #endregion

        #region Propriedades

        public decimal ValorPago => TiposDeVale.Sum(x => x.ValorPago);

        protected Seletor<IPainel> Seletor { get; set; }

        public override string Especie => $"[ V ] {this.Descricao}";

        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(5);

        public override int EspeciePagamentoPosicionar => 5;

        public IList<TipoDeVale> TiposDeVale { get; protected set; } = new List<TipoDeVale>();

        public override decimal Valor => this.TiposDeVale.Sum(x => x.Valor);

        public override void Zerar()
        {
            foreach (var tipoDeVale in this.TiposDeVale)
            {
                tipoDeVale.Zerar();
            }
            base.Zerar();
        }

        #endregion
    }
}
