/*
 * Settles a pending installment from a bank-slip return file. Executar computes values from the
 * pending installment's total through the operation type, settles that installment with this
 * settlement, then records it as the settled installment. ValorRemanescente subtracts the settled
 * value from the operation's base.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Security.Cryptography.X509Certificates;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class QuitacaoParcelaRecebimentoBoletoArquivoRetorno : Quitacao
    {
        public virtual Parcela ParcelaPendente { get; protected set; }
        public virtual Parcela ParcelaQuitada { get; protected set; }

        /// <summary>
        /// Stays zero until Executar sets ParcelaQuitada.
        /// </summary>
        public virtual decimal ValorTotalParcelaQuitada
        {
            get
            {
                if (ParcelaQuitada == null)
                    return 0;

                return (decimal)this.ParcelaQuitada.Valor;
            }
        }

        /// <summary>
        /// For example, a base of 100 and a settled value of 60 give 40; before Executar it equals
        /// the base.
        /// </summary>
        public virtual decimal ValorRemanescente
        {
            get { return this.TipoOperacao.ObterValorParaCalculoRemanescente() - this.ValorTotalParcelaQuitada; }
        }

        /// <summary>
        /// The obterProximaOrdem argument is not used here.
        /// </summary>
        public override void Executar(Func<Parcela, int> obterProximaOrdem)
        {
            this.TipoOperacao.CalcularValoresParcela(this.ParcelaPendente.ValorTotal);

            this.ParcelaPendente.QuitarComArquivoRetornoBoleto(this);

            // Assigned only after settling, so ValorTotalParcelaQuitada stays zero until then.
            this.ParcelaQuitada = this.ParcelaPendente;
        }

        public override void SimularQuitacao(Func<Parcela, int> obterProximaOrdem)
        {
            // Nada a simular
        }

        public override void Reset()
        {
            // Nada a resetar
        }

        public QuitacaoParcelaRecebimentoBoletoArquivoRetorno()
        {
        }
    }
}
