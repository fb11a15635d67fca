namespace MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento
{
    /// <summary>
    /// Ethical or brand medicine.
    /// </summary>
    public class EticoOuMarca : TipoMedicamento
    {
        public override int Codigo => 3;
    }
}
