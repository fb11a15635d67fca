/*
 * Restaurant payment entry that hands detailed-voucher work to an inner ValeDetalhadoViewModel
 * held in T. Voucher types, the paid-value calculation and adding a voucher all go to T. This
 * entry reports each added voucher's amount to the left totalization panel and takes T's summed
 * total as its own Valor.
 */
using System.Collections.Generic;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Linq;
using HelperObject = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class ValeDetalhadoRestauranteViewModel : ItemPagamentoRestaurante<ValeDetalhadoRestauranteViewModel, ValeDetalhadoViewModel>, IValeDetalhado
    {
        #region Propriedades

        public IList<TipoDeVale> TiposDeVale => T.TiposDeVale;

        #endregion

        #region Fluent

        public override ValeDetalhadoRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            
            // T is reassigned because ComSeletor returns a new ValeDetalhadoViewModel rather than
            // the same instance.
            T = T.ComSeletor(SeletorDireito);

            return this;
        }

        #endregion

        #region Metodos Logicos

        public void CalcularValorPago(decimal valorInformado, decimal valorRestante)
        {
            T.CalcularValorPago(valorInformado, valorRestante);
        }

        public void Adicionar(TipoDeVale tipoDeVale)
        {
            this.T.Adicionar(tipoDeVale);
            // The left totalization panel is told the voucher's value, with this entry and false,
            // before Valor is copied from T's recomputed sum.
            this.SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>().ConfirmarValorRecebido(tipoDeVale.Valor, this, false);
            this.Valor = T.Valor;
        }

        public decimal ValorPago => TiposDeVale.Sum(x => x.ValorPago);

        #endregion
    }
}
