/*
 * Partial-settlement variant that inherits every amount, flag, Situacao and the reversal
 * calculation, and adds only a reference ObjectId and its own history wording.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MongoDB.Bson;
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoQuitadoParcial : HistoricoQuitado, IHistoricoQuitadoParcial
    {

        #region Prorpiedades

        public virtual ObjectId ParcelaOriginalReferencia { get; protected set; }
        public override string ToHistorico
        {
            get
            {
                // Formats the base Data rather than DataQuitacao, so the text shows that date; the
                // waived-charge suffixes match the parent's.
                string historico = string.Format("Quitado parcialmente - {0:g} - Usuário: {1}.", Data, NomeUsuario);

                if (OptouPorAbaterMulta)
                    historico += " *Removeu multa.";

                if (OptouPorAbaterJuro)
                    historico += " *Removeu juro.";

                return historico;
            }
        }
        #endregion

        public HistoricoQuitadoParcial()
        {
        }
    }
}
