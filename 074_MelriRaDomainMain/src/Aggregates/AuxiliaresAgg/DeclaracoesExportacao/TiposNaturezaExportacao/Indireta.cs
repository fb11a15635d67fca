/*
 * Defines the TipoNaturezaExportacao value with code 2 and the description "Exportação indireta".
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    public class Indireta : TipoNaturezaExportacao
    {
        public Indireta() : base(2, "Exportação indireta")
        {
        }
    }
}
