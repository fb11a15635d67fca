/*
 * Generates the EFD Contribuições file as text lines; the caller passes in the IInventarioService
 * it works with, together with the user identity.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public interface IEfdContribuicaoService
    {
        IEnumerable<string> GerarEfdContribuicao(ParametrosArquivoEfdContribuicao parametros, IInventarioService inventarioService, IUsuarioIdentity usuarioIdentity);
    }
}
