namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Priority of a DAV or service order; the number goes on to TipoPrioridade, whose normal priority is 2.
    /// </summary>
    public enum Prioridade
    {
        Media = 2
    }
}
