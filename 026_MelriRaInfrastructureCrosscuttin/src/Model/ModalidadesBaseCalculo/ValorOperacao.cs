namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo
{
    /// <summary>
    /// Valor da operação (code 3).
    /// </summary>
    public class ValorOperacao : ModalidadeBaseCalculo
    {
        public ValorOperacao() : base(3, "Valor da operação")
        {
        }
    }
}
