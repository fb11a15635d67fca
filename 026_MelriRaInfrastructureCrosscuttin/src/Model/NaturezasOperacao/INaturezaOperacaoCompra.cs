namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// A nature of a purchase.
    /// </summary>
    public interface INaturezaOperacaoCompra : INaturezaOperacao
    {
    }
}
