/*
 * Extends the generic IGeradorArquivoAppService contract for GeradorArquivoSintegraDto with two
 * Sintegra helpers. One lists the destination UFs of movements in a date range for the user, and
 * the other builds the parameter DTO for a company id.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGeradorArquivoSintegraAppService : IGeradorArquivoAppService<GeradorArquivoSintegraDto>
    {
        IEnumerable<UFDto> ObterUFsDestinatarioMovimentacao(IUsuarioIdentity usuarioIdentity, DateTime dataInicial, DateTime dataFinal);
        GeradorArquivoSintegraDto ObterParametrosArquivoSintegraDto(string idEmpresa);
    }
}
