namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// IND_MOV of an invoice item (record C170): 0 the item moves the stock, 1 it does not.
    /// </summary>
    public enum MovimentoEstoque
    {
        Sim = 0,
        Nao = 1
    }
}
