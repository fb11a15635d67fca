namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Contratação do frete por conta do destinatário (FOB) (code 1).
    /// </summary>
    public class PorContaDestinatarioRemetente : ModalidadeFrete
    {
        public PorContaDestinatarioRemetente() : base(1, "Contratação do frete por conta do destinatário (FOB)")
        {
        }
    }
}
