/*
 * Quick-change field whose value is an IJuro object; the factory builds it when no kind flag is
 * set and a juro is present.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaJuro : CampoAlteracaoRapida
    {
        public CampoAlteracaoRapidaJuro()
        {
        }

        public virtual IJuro Valor { get; protected set; }
    }
}
