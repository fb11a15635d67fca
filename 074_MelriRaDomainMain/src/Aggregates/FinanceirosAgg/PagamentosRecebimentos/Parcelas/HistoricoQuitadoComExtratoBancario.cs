/*
 * Marks a settled history entry as one produced by importing a bank statement. It passes the
 * pending entry and the settlement straight to HistoricoQuitado and replaces only the ToHistorico
 * wording, so everything else, including Situacao, comes from HistoricoQuitado.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.FormaLancamento;
using MelriRa.Infrastructure.Crosscutting.Attributes.NotMapped;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoQuitadoComExtratoBancario : HistoricoQuitado
    {
        public HistoricoQuitadoComExtratoBancario(HistoricoPendente parcelaPendente, Quitacao quitacao)
            : base(parcelaPendente, quitacao)
        {

        }

        public override string ToHistorico
        {
            get
            {
                // No note is included, unlike the cancelled and reversed entries.
                return string.Format("Quitado através de importação de extrato bancário - {0:g} - Usuário: {1}. ", Data, NomeUsuario);
            }
        }

        public HistoricoQuitadoComExtratoBancario()
        {
        }
    }
}
