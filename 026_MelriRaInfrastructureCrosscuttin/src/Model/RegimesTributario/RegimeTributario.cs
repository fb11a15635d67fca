namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Tax regime of a company (CRT): each regime is a class of its own, told apart by its type,
    /// with the code the documents write.
    /// </summary>
    public abstract class RegimeTributario : CodigoDescricao
    {
        protected RegimeTributario(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
