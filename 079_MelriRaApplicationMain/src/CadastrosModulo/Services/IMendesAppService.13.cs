/*
 * Builds one UF entry of reform-tax percentages and adds it to a TributacaoIs factory, using a
 * sanitized grade UF and its RT data. For each tax characteristic of the UF's CFOP, it loads the
 * fiscal operation and derives a percentage from the RT period that is in force at call time. The
 * characteristic code decides which person-type slot gets that percentage. Empty slots can take a
 * modified copy of the non-contributor percentage when the issuer has opted to assume taxation for
 * all person types. The public slot is carried over from an existing TributacaoIs when one is
 * passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MongoDB.Bson;
using NClone;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Returns false and adds nothing when the CFOP has no tax characteristics; otherwise it
        /// adds exactly one UF entry to the factory and returns true.
        /// </summary>
        private async Task<bool> AdicionarUfTributacaoReformaTributariaIs(
            Emitente emitente,
            TributacaoIsFactory tributacaoIsFactory,
            SaneamentoGradeUfDto uf,
            SaneamentoGradeDadosRtDto dadoRt,
            TributacaoIs tributacaoIsAtual = null)
        {
            if (uf.Cfop?.CaracteristicasTributarias == null || uf.Cfop.CaracteristicasTributarias.Count == 0)
            {
                return false;
            }

            // Every slot starts null, and a slot stays null when no characteristic code maps to
            // it.
            PercentualReformaTributaria tributacaoIndustria = null;
            PercentualReformaTributaria tributacaoContribuinte = null;
            PercentualReformaTributaria tributacaoNaoContribuinte = null;
            PercentualReformaTributaria tributacaoProdutorRuralPessoaFisica = null;
            PercentualReformaTributaria tributacaoProdutorRuralPessoaJuridica = null;

            // When several characteristics map to the same slot, the last one in the list wins.
            // Codes the switch does not list, such as 5, are skipped.
            foreach (var caracteristicaTributaria in uf.Cfop.CaracteristicasTributarias)
            {
                // The fiscal operation is loaded for every characteristic, including those whose
                // code the switch then ignores.
                var operacaoFiscal = await this.ObterOperacaoFiscal(caracteristicaTributaria.Cfop);
                switch (caracteristicaTributaria.Codigo)
                {
                    case 0: //Industria
                        tributacaoIndustria = RetornarPercentualReformaTributariaIs(dadoRt, operacaoFiscal);
                        break;
                    case 1:
                    case 2:
                    case 3: //Contribuinte
                        tributacaoContribuinte = RetornarPercentualReformaTributariaIs(dadoRt, operacaoFiscal);
                        break;
                    case 6: //Produtor rural pessoa física
                        tributacaoProdutorRuralPessoaFisica = RetornarPercentualReformaTributariaIs(dadoRt, operacaoFiscal);
                        break;
                    case 4: //Produtor rural pessoa jurídica
                        tributacaoProdutorRuralPessoaJuridica = RetornarPercentualReformaTributariaIs(dadoRt, operacaoFiscal);
                        break;
                    case 7:
                    case 8:
                    case 9: //Não contribuinte | Outros | Exterior
                        tributacaoNaoContribuinte = RetornarPercentualReformaTributariaIs(dadoRt, operacaoFiscal);
                        break;
                }
            }

            // This is the public percentage for the issuer's own UF. It is used below as a
            // fallback when the existing tax has no entry for the UF being built.
            var tributacaoPublico = tributacaoIsAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)?.Publico;
            var assumirTributacaoParaTodosOsTiposDePessoa = emitente.IMendes?.AssumirTributacaoParaTodosOsTiposDePessoa ?? false;
            // The copy is changed instead of the original so that the non-contributor slot keeps
            // its own values. Only the fallback copy gets a calculation base of 100 and an
            // effective ICMS of 0.
            var tributacaoNaoContribuinteFor = Clone.ObjectGraph(tributacaoNaoContribuinte);
            tributacaoNaoContribuinteFor.ToDo<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(x =>
            {
                x.SetarPercentualBaseCalculoIcmsEfetivo(100);
                x.SetarPercentualIcmsEfetivo(0);
            });

            // Each slot takes its own percentage first. If that is missing and the flag is set, it
            // takes the modified copy; otherwise it stays null. The Simples Nacional slots reuse
            // the contributor and industry values. Public example: with the flag off and an
            // existing tax that has no entry for this UF but has one for the issuer's UF with
            // Publico P, the public slot becomes P.
            var uFTributacaoReformaTributariaFactory = UFTributacaoReformaTributariaFactory.Init()
                .SetarUf(new UFValueObjectRepository().ObterCodigoIbgePorSigla(uf.Uf))
                .SetarPercentualParaNaoContribuinte(tributacaoNaoContribuinte)
                .SetarPercentualParaContribuinte(tributacaoContribuinte.IsNotNull() ? tributacaoContribuinte : assumirTributacaoParaTodosOsTiposDePessoa ? tributacaoNaoContribuinteFor : null)
                .SetarPercentualParaContribuinteSimplesNacional(tributacaoContribuinte.IsNotNull() ? tributacaoContribuinte : assumirTributacaoParaTodosOsTiposDePessoa ? tributacaoNaoContribuinteFor : null)
                .SetarPercentualParaIndustria(tributacaoIndustria.IsNotNull() ? tributacaoIndustria : assumirTributacaoParaTodosOsTiposDePessoa ? tributacaoNaoContribuinteFor : null)
                .SetarPercentualParaIndustriaSimplesNacional(tributacaoIndustria.IsNotNull() ? tributacaoIndustria : assumirTributacaoParaTodosOsTiposDePessoa ? tributacaoNaoContribuinteFor : null)
                .SetarPercentualParaPublico(tributacaoIsAtual.IsNotNull() && !assumirTributacaoParaTodosOsTiposDePessoa
                    ? (tributacaoIsAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == uf.Uf)).IsNotNull()
                        ? tributacaoIsAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == uf.Uf)?.Publico
                        : tributacaoPublico
                    : assumirTributacaoParaTodosOsTiposDePessoa ? tributacaoNaoContribuinteFor : null)
                .SetarPercentualParaProdutorRuralPessoaFisica(tributacaoProdutorRuralPessoaFisica.IsNotNull() ? tributacaoProdutorRuralPessoaFisica : assumirTributacaoParaTodosOsTiposDePessoa ? tributacaoNaoContribuinteFor : null)
                .SetarPercentualParaProdutorRuralPessoaJuridica(tributacaoProdutorRuralPessoaJuridica.IsNotNull() ? tributacaoProdutorRuralPessoaJuridica : assumirTributacaoParaTodosOsTiposDePessoa ? tributacaoNaoContribuinteFor : null);

            // Criar turns the configured builder into the UF entry, and the caller's factory
            // collects it.
            tributacaoIsFactory.AdicionarUfTributacao(uFTributacaoReformaTributariaFactory.Criar());
            return true;
        }

        /// <summary>
        /// Returns null only when the RT data has no periods at all.
        /// </summary>
        private static PercentualReformaTributaria RetornarPercentualReformaTributariaIs(
            SaneamentoGradeDadosRtDto dadosRt,
            OperacaoFiscal operacaoFiscal)
        {
            // Picks the earliest-starting period whose start and end dates enclose the current
            // local time. DateTime.Now is read again for each period that is checked.
            var periodo = dadosRt.Periodos.OrderBy(x => x.DataVigenciaInicial).FirstOrDefault(x =>
                x.DataVigenciaInicial <= DateTime.Now && x.DataVigenciaFinal >= DateTime.Now);

            // When no period covers now, the earliest-starting period is used instead, whether it
            // has expired or not yet begun.
            if (periodo.IsNull())
                periodo = dadosRt.Periodos.OrderBy(x => x.DataVigenciaInicial).FirstOrDefault();

            if (periodo.IsNull())
                return null;

            // The IBS/CBS classification is found from the CBS CST and classification codes of the
            // chosen period.
            var classificaoTributaria = new ClassificacaoTributariaIbsCbsValueObjectRepository()
                .ObterClassificacao(
                    periodo.Cbs.CST.ToInt(),
                    periodo.Cbs.ClassificacaoTributaria.ToInt());

            // The IBS reduction is used for both the state and the municipal IBS reduction. The
            // presumed-credit code is always looked up with the fixed argument 1.
            return MelriRa.Infrastructure.Crosscutting.FluentFactory<PercentualReformaTributariaFactory>.Init()
                .SetarCodigoSituacaoTributaria(periodo.Cbs.CST.ToInt())
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToStringEmptyWhenDefault())
                .SetarPercentualIcmsProgressivo(periodo.PercentualIcmsUtilizado)
                .SetarClassificaoTributaria(classificaoTributaria)
                .SetarAliquotaIbs(periodo.Ibs.AliquotaEstadual)
                .SetarAliquotaIbsMunicipio(periodo.Ibs.AliquotaMunicipal)
                .SetarAliquotaCbs(periodo.Cbs.Aliquota)
                .SetarPercentualReducaoAliquotaIbs(periodo.Ibs.Reducao)
                .SetarPercentualReducaoAliquotaCbs(periodo.Cbs.Reducao)
                .SetarCodigoCreditoPresumido(new CodigoCreditoPresumidoIbsCbsValueObjectRepository()
                        .ObterCodigoCreditoPresumidoIbsCbs(1))
                .SetarPercentualReducaoAliquotaIbsMunicipio(periodo.Ibs.Reducao)
                .Criar();
        }

        /// <summary>
        /// Holds four maps from string keys to ObjectIds, one each for state, federal, IbsCbs and
        /// Is references. The properties are get-only, so the maps can be filled but never
        /// replaced.
        /// </summary>
        private sealed class CacheReferenciasIMendesSaneamentoGrade
        {
            public Dictionary<string, ObjectId> Estadual { get; } = new Dictionary<string, ObjectId>();
            public Dictionary<string, ObjectId> Federal { get; } = new Dictionary<string, ObjectId>();
            public Dictionary<string, ObjectId> IbsCbs { get; } = new Dictionary<string, ObjectId>();
            public Dictionary<string, ObjectId> Is { get; } = new Dictionary<string, ObjectId>();
        }
    }
}
