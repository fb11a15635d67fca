/*
 * Defines the indirect-export nature type as code 2 with its label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    public class Indireta : TipoNaturezaExportacao
    {
        public Indireta()
            : base(2, "Exportação indireta")
        {
        }
    }
}
