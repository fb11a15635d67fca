namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Every document group facade hands out the group it built, as the type the caller asks for (null when it is another type).
    /// </summary>
    public interface IDocumentoFiscalCoreFacade
    {
        TFacade Obter<TFacade>() where TFacade : class;
    }
}
