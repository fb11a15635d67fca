/*
 * Quick-change field whose value is a Multa; the factory builds it only when no flag is set and no
 * juro is present.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaMulta : CampoAlteracaoRapida
    {
        public CampoAlteracaoRapidaMulta()
        {
        }

        public virtual Multa Valor { get; protected set; }
    }
}
