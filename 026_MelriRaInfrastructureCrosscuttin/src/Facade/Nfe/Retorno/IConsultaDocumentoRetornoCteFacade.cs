using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer of a CT-e distribution query.
    /// </summary>
    public interface IConsultaDocumentoRetornoCteFacade
    {
        long UltimoNsu { get; }
        IEnumerable<IResumoDocumentoCteFacade> Documentos { get; }
    }
}
