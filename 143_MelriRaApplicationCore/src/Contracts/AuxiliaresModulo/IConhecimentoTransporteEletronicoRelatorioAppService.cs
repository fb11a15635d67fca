/*
 * Reporting contract for electronic transport documents. It returns a filtered list for a period
 * and ICMS apuration results, either for the whole period or for one fiscal operation reference.
 * All calls are synchronous and carry the caller's identity.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IConhecimentoTransporteEletronicoRelatorioAppService
    {
        /// <summary>
        /// Filters by person, period, situation and person filter type, plus two IBGE municipality
        /// and state pairs, one of them for origin. The consolidado flag is passed alongside these
        /// filters.
        /// </summary>
        IEnumerable<ConhecimentoTransporteEletronicoRelatorioDto> ObterConhecimentosTransporteEletronicoPorPeriodo(string pessoaReferencia,
            DateTime dataInicial,
            DateTime dataFinal,
            bool consolidado,
            CodigoDescricaoDto situacao,
            CodigoDescricaoDto tipoFiltroPessoa,
            int municipioOrigemCodigoIbge,
            int ufOrigemCodigoIbge,
            int municipioCodigoIbge,
            int ufCodigoIbge,
            IUsuarioIdentity usuarioIdentity);
        ApuracaoIcmsDto ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        ApuracaoIcmsDto ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
