namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes
{
    /// <summary>
    /// The digital certificate that signs the documents.
    /// </summary>
    public interface ICertificadoDigitalFacade
    {
        string Thumbprint { get; }
        TCertificadoDigital Obter<TCertificadoDigital>() where TCertificadoDigital : class;
    }
}
