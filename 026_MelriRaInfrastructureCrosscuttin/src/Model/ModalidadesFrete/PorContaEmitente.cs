namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Contratação do frete por conta do remetente (CIF) (code 0).
    /// </summary>
    public class PorContaEmitente : ModalidadeFrete
    {
        public PorContaEmitente() : base(0, "Contratação do frete por conta do remetente (CIF)")
        {
        }
    }
}
