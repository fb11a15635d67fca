namespace MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero
{
    /// <summary>
    /// How a search matches a movement number: the exact number or a number containing the text
    /// typed.
    /// </summary>
    public abstract class TipoBuscaNumero : CodigoDescricao
    {
        protected TipoBuscaNumero(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
