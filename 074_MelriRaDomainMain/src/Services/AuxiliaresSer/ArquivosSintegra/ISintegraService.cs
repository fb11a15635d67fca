/*
 * Generates the Sintegra file as text lines from its parameters and the acting user identity.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public interface ISintegraService
    {
        IEnumerable<string> GerarSintegra(ParametrosArquivoSintegra parametros, IUsuarioIdentity usuarioIdentity);
    }
}
