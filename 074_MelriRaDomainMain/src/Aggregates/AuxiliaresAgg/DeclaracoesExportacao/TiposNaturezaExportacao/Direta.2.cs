/*
 * Defines the direct-export nature type as code 1 with its label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    public class Direta : TipoNaturezaExportacao
    {
        public Direta()
            : base(1, "Exportação direta")
        {
        }
    }
}
