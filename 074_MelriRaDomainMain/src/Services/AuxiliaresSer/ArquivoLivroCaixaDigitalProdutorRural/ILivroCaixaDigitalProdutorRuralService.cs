/*
 * Produces the digital cash book file of a rural producer as text lines, built from the given
 * parameters and the acting user identity.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivoLivroCaixaDigitalProdutorRural
{
    public interface ILivroCaixaDigitalProdutorRuralService
    {
        IEnumerable<string> GerarLivroCaixaDigitalProdutorRural(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros, IUsuarioIdentity usuarioIdentity);
    }
}
