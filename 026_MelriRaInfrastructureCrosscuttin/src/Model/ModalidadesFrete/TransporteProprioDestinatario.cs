namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Transporte próprio por conta do destinatário (code 4).
    /// </summary>
    public class TransporteProprioDestinatario : ModalidadeFrete
    {
        public TransporteProprioDestinatario() : base(4, "Transporte próprio por conta do destinatário")
        {
        }
    }
}
