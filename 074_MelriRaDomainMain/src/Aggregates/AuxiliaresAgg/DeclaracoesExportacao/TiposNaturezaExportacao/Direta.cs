/*
 * Defines direct export as a fixed export-nature value with code 1 and its Portuguese description.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    public class Direta : TipoNaturezaExportacao
    {
        public Direta() : base(1, "Exportação direta")
        {
        }
    }
}
