/*
 * Models one payment line of an outgoing movement. The constructor resolves a payment species from
 * a numeric code and stores the paid and typed amounts. ObterParcelas turns the item into
 * receivable parcels: subclasses supply one parcel through ObterParcela, and the base wraps it in
 * a one-item list, or returns an empty sequence when none is produced.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public abstract class ItemPagamento
    {
        protected abstract ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal);

        protected ItemPagamento(int especiePagamentoEcf, decimal valor, decimal valorDigitado)
        {
            EspeciePagamento = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(especiePagamentoEcf);
            Valor = valor;
            ValorDigitado = valorDigitado;
        }

        public ItemPagamento() { }

        public virtual EspeciePagamento EspeciePagamento { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual string Descricao => EspeciePagamento.Descricao;
        /// <summary>
        /// Returns the stored typed amount only when it is positive and otherwise falls back to
        /// Valor, so a typed value of 0 with Valor 50 reads as 50.
        /// </summary>
        public virtual decimal ValorDigitado { get { return _valorDigitado > 0 ? _valorDigitado : Valor; } protected set { _valorDigitado = value; } }

        public virtual IEnumerable<ParcelaRecebimento> ObterParcelas(IPreDocumentoFiscal preDocumentoFiscal, EspeciePagamento especiePagamento)
        {
            var parcelaRecebimento = ObterParcela(preDocumentoFiscal);

            if (!HelperObject.IsNull(parcelaRecebimento))
                return new List<ParcelaRecebimento> { parcelaRecebimento };

            return Enumerable.Empty<ParcelaRecebimento>();
        }

        private decimal _valorDigitado;
    }
}
