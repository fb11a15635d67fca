namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo
{
    /// <summary>
    /// Margem de valor agregado (%) (code 0).
    /// </summary>
    public class MargemValorAgregado : ModalidadeBaseCalculo
    {
        public MargemValorAgregado() : base(0, "Margem de valor agregado (%)")
        {
        }
    }
}
