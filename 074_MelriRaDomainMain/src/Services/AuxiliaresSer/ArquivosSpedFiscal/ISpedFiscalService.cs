/*
 * Generates the SPED Fiscal file as text lines for a given company Pessoa, with the
 * IInventarioService and user identity supplied by the caller.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public interface ISpedFiscalService
    {
        IEnumerable<String> GerarSpedFiscal(ParametrosArquivoSpedFiscal parametros, Pessoa empresa, IInventarioService inventarioService, IUsuarioIdentity usuarioIdentity);
    }
}
