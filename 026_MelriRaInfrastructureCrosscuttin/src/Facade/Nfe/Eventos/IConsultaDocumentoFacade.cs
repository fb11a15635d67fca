namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Distribution query from the last NSU received.
    /// </summary>
    public interface IConsultaDocumentoFacade
    {
        long UltimoNsu { get; }
    }
}
