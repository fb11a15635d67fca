/*
 * Declares one synchronous report query over a date range for electronic fiscal document
 * manifests. It filters by driver document and a CodigoDescricaoDto situation, and it takes a
 * consolidated flag and the caller's identity.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IManifestoEletronicoDocumentoFiscalRelatorioAppService
    {
        IEnumerable<ManifestoEletronicoDocumentoFiscalRelatorioDto> ObterManifestosEletronicoDocumentoFiscalPorPeriodo(DateTime dataInicial, DateTime dataFinal, string documentoCondutor, CodigoDescricaoDto situacao, bool consolidado, IUsuarioIdentity usuarioIdentity);
    }
}
