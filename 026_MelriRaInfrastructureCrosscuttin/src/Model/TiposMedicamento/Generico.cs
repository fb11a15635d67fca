/*
 * Defines the generic medicine kind, which carries only its code, 2, with no description.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento
{
    /// <summary>
    /// Generic medicine.
    /// </summary>
    public class Generico : TipoMedicamento
    {
        public override int Codigo => 2;
    }
}
