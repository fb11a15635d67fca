namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Events raised for the MFe flow. EnviarDadosVenda has the value 0.
    /// </summary>
    public enum EventoMfe
    {
        /// <summary>
        /// Evento que simboliza o envio dos dados de venda para a MFe.
        /// </summary>
        EnviarDadosVenda
    }
}
