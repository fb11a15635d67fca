namespace MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente
{
    /// <summary>
    /// Environment a government web service is called in: production (1) or homologation (2).
    /// </summary>
    public abstract class TipoAmbiente : CodigoDescricao
    {
        protected TipoAmbiente(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
