/*
 * Builds filtered reports and ICMS summaries over electronic transport documents (CT-e) read
 * through a read-only repository. Each public method composes a specification by wrapping earlier
 * specifications in further filters. It passes the result to the repository's Find and then
 * projects or aggregates the entities that come back. The only shared state is the injected
 * repository. The two ICMS methods apply the same base filter: company, document type, emission
 * date and situation code 2. They differ only in an optional fiscal-operation filter and in
 * whether rows are grouped by CFOP alone or by document number and CFOP.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{    
    public class ConhecimentoTransporteEletronicoRelatorioAppService : IConhecimentoTransporteEletronicoRelatorioAppService
    {                
        private readonly IRepositoryRead<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryRead;

        public ConhecimentoTransporteEletronicoRelatorioAppService(IRepositoryRead<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryRead)
        {
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
        }

        /// <summary>
        /// Returns report rows for a period, optionally restricted by a person role, by situation
        /// and by origin and destination municipality and state. When consolidado is true,
        /// documents from every company are considered rather than only the user's company.
        /// </summary>
        public IEnumerable<ConhecimentoTransporteEletronicoRelatorioDto> ObterConhecimentosTransporteEletronicoPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, CodigoDescricaoDto tipoFiltroPessoa, int municipioOrigemCodigoIbge, int ufOrigemCodigoIbge, int municipioCodigoIbge, int ufCodigoIbge, IUsuarioIdentity usuarioIdentity)
        {
            // Starting point for every later filter; when consolidated it stays a
            // TrueSpecification, so no company restriction is added.
            ISpecification<ConhecimentoTransporteEletronico> specification = new TrueSpecification<ConhecimentoTransporteEletronico>();
            if (!consolidado)
            {
                specification = EntityBaseEmpresaSpecification<ConhecimentoTransporteEletronico>.PorEmpresa(usuarioIdentity.IdEmpresa);
            }
            ISpecification<ConhecimentoTransporteEletronico> pessoaSpecification = null;
            // Codes 1 to 5 pick the role matched against pessoaReferencia: recipient, sender,
            // shipper, service taker or receiver. For any other code pessoaSpecification stays
            // null and is passed to And as null.
            switch (tipoFiltroPessoa.Codigo)
            {
                case 1:
                    pessoaSpecification = ConhecimentoTransporteEletronicoSpecification.PorDestinatario(specification, pessoaReferencia);
                    break;
                case 2:
                    pessoaSpecification = ConhecimentoTransporteEletronicoSpecification.PorRemetente(specification, pessoaReferencia);
                    break;
                case 3:
                    pessoaSpecification = ConhecimentoTransporteEletronicoSpecification.PorExpedidor(specification, pessoaReferencia);
                    break;
                case 4:
                    pessoaSpecification = ConhecimentoTransporteEletronicoSpecification.PorTomador(specification, pessoaReferencia);
                    break;
                case 5:
                    pessoaSpecification = ConhecimentoTransporteEletronicoSpecification.PorRecebedor(specification, pessoaReferencia);
                    break;
            }

            // Both sides of the And are built on the same base specification, so the company
            // filter is part of each side. The end date passes through ToFinalDia before reaching
            // PorDataEmissao, while the start date is used as given.
            ISpecification<ConhecimentoTransporteEletronico> spec = ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(
                                ConhecimentoTransporteEletronicoSpecification.And(
                                    ConhecimentoTransporteEletronicoSpecification.PorSituacaoRelatorio(specification, situacao.Codigo),
                                    pessoaSpecification),
                                dataInicial,
                                dataFinal.ToFinalDia());

            // Wraps the filters innermost first: origin municipality, origin state, destination
            // municipality, then destination state, each applied to the specification built so
            // far.
            spec = ConhecimentoTransporteEletronicoSpecification.PorUfFim(ConhecimentoTransporteEletronicoSpecification.PorMunicipioFim(ConhecimentoTransporteEletronicoSpecification.PorUfInicio(ConhecimentoTransporteEletronicoSpecification.PorMunicipioInicio(spec, municipioOrigemCodigoIbge), ufOrigemCodigoIbge), municipioCodigoIbge), ufCodigoIbge);

            var conhecimentos = _conhecimentoTransporteEletronicoRepositoryRead.Find(spec);
            var conhecimentosDto = conhecimentos.ProjectedAsCollectionConhecimentoTransporteEletronicoRelatorioDto();

            return conhecimentosDto;
        }

        /// <summary>
        /// Totals the company's CT-e documents of type TipoCTe and situation 2 in the date range,
        /// one row per CFOP code. Unlike the period report, dataFinal is passed through unchanged.
        /// </summary>
        public ApuracaoIcmsDto ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<ConhecimentoTransporteEletronico> spec =
             ConhecimentoTransporteEletronicoSpecification.PorSituacao(
                 ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(
                    ConhecimentoTransporteEletronicoSpecification.PorTipo(
                        EntityBaseEmpresaSpecification<ConhecimentoTransporteEletronico>.PorEmpresa(usuarioIdentity.IdEmpresa), TipoCTePesquisa.TipoCTe)
                    , dataInicial, dataFinal), 2);

            var notasFiscais = _conhecimentoTransporteEletronicoRepositoryRead.Find(spec);

            // For example, two documents with the same CFOP and service values 100 and 50, where
            // the 50 one carries an ImpostoNaoTributado, give ValorContabil 150 and ValorIsento
            // 50. Base and ICMS sum only what To<IImpostoTributado> yields, and count zero when
            // Imposto or that result is null. ToList materializes the rows before they are
            // returned.
            var saidasAgrupadasPorCfop = notasFiscais.GroupBy(item => item.OperacaoFiscal.Cfop.Codigo)
                                                     .Select(itens => new ApuracaoIcmsItemDto
                                                     {
                                                         Cfop = itens.Key,
                                                         ValorContabil = itens.Sum(i => i.ValorPrestacaoServico),
                                                         ValorBaseIcms = itens.Sum(i => i.Imposto?.To<IImpostoTributado>()?.ValorBaseCalculoIcms ?? decimal.Zero),
                                                         ValorIcms = itens.Sum(i => i.Imposto?.To<IImpostoTributado>()?.ValorIcms ?? decimal.Zero),
                                                         ValorIsento = itens.Where(i => i.Imposto.Is<ImpostoNaoTributado>()).Sum(i => i.ValorPrestacaoServico),
                                                         ValorOutros = itens.Where(i => i.Imposto.Is<ImpostoSubstituicaoTributaria>()).Sum(i => i.ValorPrestacaoServico)
                                                     })
                                                     .ToList();

            return new ApuracaoIcmsDto
            {
                Saidas = saidasAgrupadasPorCfop
            };
        }

        /// <summary>
        /// Same filter as ObterApuracoesIcms, optionally narrowed to one fiscal operation, with
        /// rows split by document number as well as CFOP.
        /// </summary>
        public ApuracaoIcmsDto ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<ConhecimentoTransporteEletronico> spec =
             ConhecimentoTransporteEletronicoSpecification.PorSituacao(
                 ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(
                    ConhecimentoTransporteEletronicoSpecification.PorTipo(
                        EntityBaseEmpresaSpecification<ConhecimentoTransporteEletronico>.PorEmpresa(usuarioIdentity.IdEmpresa), TipoCTePesquisa.TipoCTe)
                    , dataInicial, dataFinal), 2);

            var conhecimentos = _conhecimentoTransporteEletronicoRepositoryRead.Find(spec);

            // A null or empty reference skips this filter, so every document returned by Find is
            // kept.
            if (!string.IsNullOrEmpty(operacaoFiscalReferencia))
            {
                conhecimentos = conhecimentos.Where(x => x.OperacaoFiscal.Id.Equals(HelperObjectId.TryParseReferencia(operacaoFiscalReferencia)));
            }

            // Without a ToList, Saidas holds a deferred query, and the grouping and sums run each
            // time a consumer enumerates it.
            var saidasAgrupadasPorCfop = conhecimentos.GroupBy(g => new { g.Numero, Cfop = g.OperacaoFiscal.Cfop.Codigo })
                                                      .Select(s => new ApuracaoIcmsItemDto
                                                      {
                                                          Numero = s.Key.Numero,
                                                          Cfop = s.Key.Cfop,
                                                          ValorContabil = s.Sum(i => i.ValorPrestacaoServico),
                                                          ValorBaseIcms = s.Sum(i => i.Imposto?.To<IImpostoTributado>()?.ValorBaseCalculoIcms ?? decimal.Zero),
                                                          ValorIcms = s.Sum(i => i.Imposto?.To<IImpostoTributado>()?.ValorIcms ?? decimal.Zero),
                                                          ValorIsento = s.Where(i => i.Imposto.Is<ImpostoNaoTributado>()).Sum(i => i.ValorPrestacaoServico),
                                                          ValorOutros = s.Where(i => i.Imposto.Is<ImpostoSubstituicaoTributaria>()).Sum(i => i.ValorPrestacaoServico)
                                                      });

            return new ApuracaoIcmsDto
            {
                Saidas = saidasAgrupadasPorCfop
            };
        }
    }
}
