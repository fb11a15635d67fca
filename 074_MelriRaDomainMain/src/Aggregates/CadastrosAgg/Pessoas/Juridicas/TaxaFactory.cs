/*
 * Builds a Taxa from values gathered through chained Setar calls. Each call stores one value and
 * returns the same factory, for example new
 * TaxaFactory().SetarPercentualTaxa(2.5m).SetarDebito(true).Criar(). Criar reads all stored fields
 * and picks one concrete subtype. The fields are never reset, so a reused factory carries earlier
 * settings into later Criar calls.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas {
    public class TaxaFactory {
        /// <summary>
        /// An unset field keeps its C# default: false, 0 or the default TipoTaxa value.
        /// </summary>
        private bool _debito;
        private int _diasRecebimento;
        private int _numeroParcelas;
        private decimal _percentualTaxa;
        private bool _recebimentoParcelado;
        private bool _creditoAVista;
        private bool _debitoParcelado;
        private TipoTaxa _tipoTaxa;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarPercentualTaxa(decimal percentualTaxa) {
            _percentualTaxa = percentualTaxa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarDiasRecebimento(int diasRecebimento) {
            _diasRecebimento = diasRecebimento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarNumeroParcelas(int numeroParcelas) {
            _numeroParcelas = numeroParcelas;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarRecebimentoParcelado(bool recebimentoParcelado) {
            _recebimentoParcelado = recebimentoParcelado;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarDebito(bool debito) {
            _debito = debito;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarDebitoParcelado(bool debitoParcelado) {
            _debitoParcelado = debitoParcelado;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarCreditoAVista(bool creditoAVista) {
            _creditoAVista = creditoAVista;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TaxaFactory SetarTipoTaxa(TipoTaxa tipoTaxa) {
            _tipoTaxa = tipoTaxa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Taxa Criar() {
            // The flags are checked in this order: debit, then installment debit, then cash
            // credit. When several are true, the first one wins, so SetarDebito(true) together
            // with SetarCreditoAVista(true) yields a Debito. Debito and CreditoAVista do not
            // receive the installment count or the installment-receipt flag.
            if (_debito) return new Debito(_percentualTaxa, _diasRecebimento, _tipoTaxa);
            if (_debitoParcelado) return new DebitoParcelado(_percentualTaxa, _diasRecebimento, _numeroParcelas, _recebimentoParcelado, _tipoTaxa);
            if (_creditoAVista) return new CreditoAVista(_percentualTaxa, _diasRecebimento, _tipoTaxa);
            // When no flag is set, the result is Credito, which receives all five stored values.
            return new Credito(_percentualTaxa, _diasRecebimento, _numeroParcelas, _recebimentoParcelado, _tipoTaxa);
        }
    }
}
