namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// A nature of an incoming operation.
    /// </summary>
    public interface INaturezaOperacaoEntrada : INaturezaOperacao
    {
    }
}
