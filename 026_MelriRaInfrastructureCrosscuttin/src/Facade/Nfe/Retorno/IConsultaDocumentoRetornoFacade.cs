using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer of an NF-e distribution query.
    /// </summary>
    public interface IConsultaDocumentoRetornoFacade
    {
        long UltimoNsu { get; }
        IEnumerable<IResumoDocumentoFacade> Documentos { get; }
    }
}
