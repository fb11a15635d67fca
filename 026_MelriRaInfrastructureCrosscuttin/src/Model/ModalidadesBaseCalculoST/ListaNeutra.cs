namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// Lista neutra (valor) (code 3).
    /// </summary>
    public class ListaNeutra : ModalidadeBaseCalculoST
    {
        public ListaNeutra() : base(3, "Lista neutra (valor)")
        {
        }
    }
}
