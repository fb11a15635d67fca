namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Transporte próprio por conta do remetente (code 3).
    /// </summary>
    public class TransporteProprioRemetente : ModalidadeFrete
    {
        public TransporteProprioRemetente() : base(3, "Transporte próprio por conta do remetente")
        {
        }
    }
}
