/*
 * Defines the debit fee, which passes its percentage, receipt days and fee type on to Taxa and
 * always describes itself as "Débito".
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public class Debito : Taxa
    {
        public Debito(decimal percentualtaxa, int diasrecebimento, TipoTaxa tipoTaxa)
            : base(percentualtaxa, diasrecebimento, tipoTaxa)
        {
        }

        public override string Descricao
        {
            get { return "Débito"; }
        }

        public Debito()
        {
        }
    }
}
