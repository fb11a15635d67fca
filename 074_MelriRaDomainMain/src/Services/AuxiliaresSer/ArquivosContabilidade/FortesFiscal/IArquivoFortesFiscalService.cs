/*
 * Generates a fiscal export in this layout as text lines from ParametrosArquivoContabilidade, and
 * unlike its sibling exports it also takes the acting user identity.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal
{
    public interface IArquivoFortesFiscalService
    {
        IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros, IUsuarioIdentity usuarioIdentity);
    }
}
