namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    /// <summary>
    /// A built and checked slip: the slip itself, its printed nosso número, and its HTML page.
    /// </summary>
    public interface IBoletoFacade
    {
        Boleto.Boleto Boleto { get; }

        string NossoNumeroFormatado { get; }

        string GerarHtml();
    }
}
