namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// Valor da operação (code 6).
    /// </summary>
    public class ValorOperacao : ModalidadeBaseCalculoST
    {
        public ValorOperacao() : base(6, "Valor da operação")
        {
        }
    }
}
