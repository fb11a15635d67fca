/*
 * Declares a WCF service contract, marked with ProtectedAttribute, for three report queries over a
 * date range. One returns ConhecimentoTransporteEletronicoRelatorioDto records filtered by person,
 * situation and IBGE codes. The other two return ApuracaoIcmsDto, and one of those also takes an
 * operacaoFiscalReferencia. Each operation is task-based and declares ApplicationServiceError as
 * its fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IConhecimentoTransporteEletronicoRelatorioModuleService 
    {
        /// <summary>
        /// The four IBGE codes travel as plain ints, so every call must carry a value for each; how
        /// a given value filters is left to the implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConhecimentoTransporteEletronicoRelatorioDto>> ObterConhecimentosTransporteEletronicoPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, CodigoDescricaoDto tipoFiltroPessoa, int municipioOrigemCodigoIbge, int ufOrigemCodigoIbge, int municipioCodigoIbge, int ufCodigoIbge);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ApuracaoIcmsDto> ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Same return type and date range as ObterApuracoesIcms, plus one extra string reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ApuracaoIcmsDto> ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia);
    }
}
