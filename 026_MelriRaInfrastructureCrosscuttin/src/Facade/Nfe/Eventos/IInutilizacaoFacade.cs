namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Request to void a range of unused numbers.
    /// </summary>
    public interface IInutilizacaoFacade
    {
        int Ano { get; }
        string Cnpj { get; }
        int Modelo { get; }
        int Serie { get; }
        long NumeroInicial { get; }
        long NumeroFinal { get; }
        string Justificativa { get; }
    }
}
