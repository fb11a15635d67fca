/*
 * Represents a fully settled installment history entry. Its amounts and flags can be set only by
 * this class or its subclasses. They feed a history text built from the settlement date, the user
 * and any waived charges, and a reversal amount derived from Valor, Desconto and Acrescimo.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MongoDB.Bson;
using System;
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoQuitado : Historico, IHistoricoQuitado
    {

        #region Prorpiedades

        public virtual decimal ValorTaxa { get; protected set; }
        public virtual decimal Desconto { get; protected set; }
        public virtual decimal Acrescimo { get; protected set; }
        public override string ToHistorico
        {
            get
            {
                // The g format gives the current culture's short date followed by its short time.
                string historico = string.Format("Quitado - {0:g} - Usuário: {1}.", DataQuitacao, NomeUsuario);

                if (OptouPorAbaterMulta)
                    historico += " *Removeu multa.";

                if (OptouPorAbaterJuro)
                    historico += " *Removeu juro.";

                return historico;
            }
        }

        public override Situacao Situacao
        {
            get
            {
                // A new Quitada instance is created on every read.
                return new Quitada();
            }
        }
        public virtual DateTime DataQuitacao { get; protected set; }
        public virtual bool OptouPorAbaterJuro { get; protected set; }
        public virtual bool OptouPorAbaterMulta { get; protected set; }
        #endregion

        #region Métodos
        #region Publicos
        public override decimal ObterValorEstorno()
        {
            // Adds back the discount and removes the surcharge: Valor 100, Desconto 10 and
            // Acrescimo 5 give 105.
            return (Valor + Desconto) - Acrescimo;
        }
        #endregion
        #endregion


        public HistoricoQuitado()
        {
        }
    }
}
