namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Contratação do frete por conta de terceiros (code 2).
    /// </summary>
    public class PorContaTerceiros : ModalidadeFrete
    {
        public PorContaTerceiros() : base(2, "Contratação do frete por conta de terceiros")
        {
        }
    }
}
