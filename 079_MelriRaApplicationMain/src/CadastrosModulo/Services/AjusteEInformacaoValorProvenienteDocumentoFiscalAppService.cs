/*
 * Supplies a CRUD application service for the AjusteEInformacaoValorProvenienteDocumentoFiscal
 * entity by handing its read and write repositories to the generic CrudAppService base and
 * overriding that base's three conversion hooks. Each hook delegates to a static method of
 * AjusteEInformacaoValorProvenienteDocumentoFiscalProjection, so the mapping rules live in that
 * class and not here.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Projections.CadastrosProjection.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalAppService : CrudAppService<
            AjusteEInformacaoValorProvenienteDocumentoFiscal,
            AjusteEInformacaoValorProvenienteDocumentoFiscalDto>,
        IAjusteEInformacaoValorProvenienteDocumentoFiscalAppService
    {
        /// <summary>
        /// Takes only the two repositories, which go to the base constructor unchanged.
        /// </summary>
        public AjusteEInformacaoValorProvenienteDocumentoFiscalAppService(
            IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> repositoryRead,
            IRepositoryWrite<AjusteEInformacaoValorProvenienteDocumentoFiscal> repositoryWrite)
            : base(repositoryRead, repositoryWrite)
        {
        }

        /// <summary>
        /// Handles the DTO-to-entity direction, with the result coming wholly from the projection's
        /// Morfar.
        /// </summary>
        protected override AjusteEInformacaoValorProvenienteDocumentoFiscal Morfar(
            AjusteEInformacaoValorProvenienteDocumentoFiscalDto dto)
        {
            return AjusteEInformacaoValorProvenienteDocumentoFiscalProjection.Morfar(dto);
        }

        protected override AjusteEInformacaoValorProvenienteDocumentoFiscalDto Projetar(
            AjusteEInformacaoValorProvenienteDocumentoFiscal objeto)
        {
            return AjusteEInformacaoValorProvenienteDocumentoFiscalProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Passes the whole sequence to ProjectedAsCollectionDto in one call instead of calling the
        /// single-object Projetar overload for each item.
        /// </summary>
        protected override IEnumerable<AjusteEInformacaoValorProvenienteDocumentoFiscalDto> Projetar(
            IEnumerable<AjusteEInformacaoValorProvenienteDocumentoFiscal> lista)
        {
            return AjusteEInformacaoValorProvenienteDocumentoFiscalProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
