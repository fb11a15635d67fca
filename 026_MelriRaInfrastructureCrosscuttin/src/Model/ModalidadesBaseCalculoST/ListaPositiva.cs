namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// Lista positiva (valor) (code 2).
    /// </summary>
    public class ListaPositiva : ModalidadeBaseCalculoST
    {
        public ListaPositiva() : base(2, "Lista positiva (valor)")
        {
        }
    }
}
