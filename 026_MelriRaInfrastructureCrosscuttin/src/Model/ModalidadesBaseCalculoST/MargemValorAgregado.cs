namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// Margem de valor agregado (%) (code 4).
    /// </summary>
    public class MargemValorAgregado : ModalidadeBaseCalculoST
    {
        public MargemValorAgregado() : base(4, "Margem de valor agregado (%)")
        {
        }
    }
}
