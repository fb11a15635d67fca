namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// Lista negativa (valor) (code 1).
    /// </summary>
    public class ListaNegativa : ModalidadeBaseCalculoST
    {
        public ListaNegativa() : base(1, "Lista negativa (valor)")
        {
        }
    }
}
