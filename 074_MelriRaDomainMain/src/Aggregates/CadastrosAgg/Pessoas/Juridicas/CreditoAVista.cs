/*
 * Defines the single-payment credit fee, which passes its percentage, receipt days and fee type on
 * to Taxa and always describes itself as "Crédito à vista".
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public class CreditoAVista : Taxa
    {
        public CreditoAVista(decimal percentualtaxa, int diasrecebimento, TipoTaxa tipoTaxa)
            : base(percentualtaxa, diasrecebimento, tipoTaxa)
        {
        }

        public override string Descricao
        {
            get { return "Crédito à vista"; }
        }

        public CreditoAVista()
        {
        }
    }
}
