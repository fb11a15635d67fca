/*
 * Defines the similar medicine kind, stored with code 1.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento
{
    /// <summary>
    /// Similar medicine.
    /// </summary>
    public class Similar : TipoMedicamento
    {
        public override int Codigo => 1;
    }
}
