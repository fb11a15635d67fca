namespace TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas
{
    /// <summary>
    /// A fiscal document that an electronic document refers to; each kind is a subclass.
    /// </summary>
    public abstract class DocumentoFiscalReferenciado
    {
    }
}
