/*
 * Declares the report contract for production schedules. Both members take a date range, an int
 * situation code and the user identity, and synchronously return printable DTO collections.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IProgramacaoIndustriaRelatorioAppService
    {
        /// <summary>
        /// Only this member also takes the int tipoData.
        /// </summary>
        IEnumerable<ImpressoProgramacaoDto> ObterProgramacoes(DateTime dataInicial, DateTime dataFinal, int tipoData, int codigoSituacao, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> ObterMateriasPrimasOrdensProducao(DateTime dataInicial, DateTime dataFinal, int codigoSituacao, IUsuarioIdentity usuarioIdentity);
    }
}
