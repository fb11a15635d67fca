/*
 * Builds report rows for electronic fiscal document manifests in a date range. It composes a
 * specification: a company filter unless the request is consolidated, then emission date, then an
 * optional situation. It queries the read repository, may filter the results in memory by driver
 * document, and projects them to DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
	public class ManifestoEletronicoDocumentoFiscalRelatorioAppService : IManifestoEletronicoDocumentoFiscalRelatorioAppService
	{
		private readonly IRepositoryRead<ManifestoEletronicoDocumentoFiscal> _manifestoEletronicoDocumentoFiscalRepositoryRead;

		public ManifestoEletronicoDocumentoFiscalRelatorioAppService(
			IRepositoryRead<ManifestoEletronicoDocumentoFiscal> manifestoEletronicoDocumentoFiscalRepositoryRead)
		{
			_manifestoEletronicoDocumentoFiscalRepositoryRead = manifestoEletronicoDocumentoFiscalRepositoryRead;
		}

		public IEnumerable<ManifestoEletronicoDocumentoFiscalRelatorioDto> ObterManifestosEletronicoDocumentoFiscalPorPeriodo(
			DateTime dataInicial,
			DateTime dataFinal,
			string documentoCondutor,
			CodigoDescricaoDto situacao,
			bool consolidado,
			IUsuarioIdentity usuarioIdentity)
		{
			// Starting from TrueSpecification means a consolidated request puts no company limit
			// on the query.
			ISpecification<ManifestoEletronicoDocumentoFiscal> specification = new TrueSpecification<ManifestoEletronicoDocumentoFiscal>();

			if (!consolidado)
			{
				specification = EntityBaseEmpresaSpecification<ManifestoEletronicoDocumentoFiscal>.PorEmpresa(usuarioIdentity.IdEmpresa);
			}

			// The emission-date criterion takes the company or true specification as its base, and
			// dataFinal passes through ToFinalDia before use as the upper bound.
			ISpecification<ManifestoEletronicoDocumentoFiscal> specificationDataEmissao = ManifestoEletronicoDocumentoFiscalSpecification.PorDataEmissao(
				specification, dataInicial, dataFinal.ToFinalDia());

			// Code 99 skips the situation filter; any other code narrows the result to that
			// situation.
			if (!situacao.Codigo.Equals(99))
			{
				specificationDataEmissao = ManifestoEletronicoDocumentoFiscalSpecification.PorSituacao(specificationDataEmissao, situacao.Codigo);
			}

			var manifestos = _manifestoEletronicoDocumentoFiscalRepositoryRead.Find(specificationDataEmissao);

			// The driver filter runs in memory on the query result and is skipped for null or
			// empty input. A manifest is kept when any driver of its road-modal vehicle has a
			// document equal to documentoCondutor. Diacritics are removed only from the stored
			// document, not from the argument.
			if (!HelperString.IsNullOrEmpty(documentoCondutor))
			{
				return manifestos.Where(x =>
						x.ObterModalRodoviario().Veiculo.Condutores.Any(y =>
							HelperString.RemoveDiacritics(y.Documento).Equals(documentoCondutor)))
					.ProjectedAsCollectionManifestoEletronicoDocumentoFiscalRelatorioDto();
			}

			return manifestos.ProjectedAsCollectionManifestoEletronicoDocumentoFiscalRelatorioDto();
		}
	}
}
