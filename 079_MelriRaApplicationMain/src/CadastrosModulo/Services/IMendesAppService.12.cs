/*
 * Builds tax-reform tax records (IBS/CBS percentages per UF, and IS records) from IMendes
 * grade-sanitation responses. For IBS/CBS, each UF's CFOP characteristics are sorted into buyer
 * categories, each turned into a percentage from the period in force, and the resulting UF entry
 * is added to a caller-supplied factory. For IS, a group's reference is served from the in-memory
 * cache when possible; otherwise a record is built UF by UF, persisted, linked to the group and
 * cached. The methods share `_grupoOriginal`, `_cacheReferenciasIMendesSaneamentoGrade` and
 * `_listaErros` with the rest of the class, and the cache must be loaded before it is read.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Newtonsoft.Json;
using NClone;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Adds one UF entry to `tributacaoIbsCbsFactory` and returns true, or returns false
        /// without touching the factory when the UF has no CFOP characteristics;
        /// `tributacaoIbsCbsAtual` lets the existing public percentage be kept.
        /// </summary>
        private async Task<bool> AdicionarUfTributacaoReformaTributariaIbsCbs(Emitente emitente, TributacaoIbsCbsFactory tributacaoIbsCbsFactory, SaneamentoGradeUfDto uf, SaneamentoGradeDadosRtDto dadoRt, TributacaoIbsCbs tributacaoIbsCbsAtual = null)
        {
            if (uf.Cfop?.CaracteristicasTributarias == null || uf.Cfop.CaracteristicasTributarias.Count == 0)
            {
                return false;
            }

            // Categories with no matching characteristic stay null and are later either filled
            // from the non-contributor fallback or left null.
            PercentualReformaTributaria industria = null;
            PercentualReformaTributaria contribuinte = null;
            PercentualReformaTributaria naoContribuinte = null;
            PercentualReformaTributaria produtorRuralPessoaFisica = null;
            PercentualReformaTributaria produtorRuralPessoaJuridica = null;

            // If two characteristics map to the same category, the later one overwrites the
            // earlier.
            foreach (var caracteristicaTributaria in uf.Cfop.CaracteristicasTributarias)
            {
                // The fiscal operation is looked up for every characteristic, including codes the
                // switch below ignores.
                var operacaoFiscal = await this.ObterOperacaoFiscal(caracteristicaTributaria.Cfop);

                // Mapping: 0 is industry, 1–3 contributor, 4 rural producer (legal entity), 6
                // rural producer (individual), 7–9 non-contributor; any other code leaves every
                // category unchanged.
                switch (caracteristicaTributaria.Codigo)
                {
                    case 0:
                        industria = RetornarPercentualReformaTributariaIbsCbs(dadoRt, operacaoFiscal);
                        break;
                    case 1:
                    case 2:
                    case 3:
                        contribuinte = RetornarPercentualReformaTributariaIbsCbs(dadoRt, operacaoFiscal);
                        break;
                    case 6:
                        produtorRuralPessoaFisica = RetornarPercentualReformaTributariaIbsCbs(dadoRt, operacaoFiscal);
                        break;
                    case 4:
                        produtorRuralPessoaJuridica = RetornarPercentualReformaTributariaIbsCbs(dadoRt, operacaoFiscal);
                        break;
                    case 7:
                    case 8:
                    case 9:
                        naoContribuinte = RetornarPercentualReformaTributariaIbsCbs(dadoRt, operacaoFiscal);
                        break;
                }
            }

            // Matches on the emitter's main-address UF, not `uf.Uf`; the result is only a fallback
            // for the public percentage when the processed UF has no entry of its own.
            var uftributacaoReformaTributaria = tributacaoIbsCbsAtual?.UfsTributacao.FirstOrDefault(x =>
                        x.Uf.Sigla == emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla);

            // A missing IMendes configuration on the emitter counts as false.
            var assumirTributacaoParaTodosOsTiposDePessoa = emitente.IMendes?.AssumirTributacaoParaTodosOsTiposDePessoa ?? false;

            // Deep copy so the ST adjustments below do not alter `naoContribuinte`, which is still
            // set unchanged as the non-contributor percentage.
            var publicoNaoContribuinte = Clone.ObjectGraph(naoContribuinte);
            publicoNaoContribuinte.ToDo<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(x =>
            {
                x.SetarPercentualBaseCalculoIcmsEfetivo(100);//regra ICMS ST
                x.SetarPercentualIcmsEfetivo(0);//regra ICMS ST
            });

            // Each category gets its own percentage if found; otherwise, only when the emitter
            // assumes taxation for all person types, the adjusted non-contributor copy; otherwise
            // null. Simples Nacional variants reuse the contributor and industry values.
            var ufTributacaoReformaTributariaFactoryBase = UFTributacaoReformaTributariaFactory
                .Init()
                    .SetarUf(new UFValueObjectRepository().ObterCodigoIbgePorSigla(uf.Uf))
                    .SetarPercentualParaNaoContribuinte(naoContribuinte)
                    .SetarPercentualParaContribuinte(
                        contribuinte.IsNotNull() ? contribuinte : (assumirTributacaoParaTodosOsTiposDePessoa ? publicoNaoContribuinte : null))
                    .SetarPercentualParaContribuinteSimplesNacional(
                        contribuinte.IsNotNull() ? contribuinte : (assumirTributacaoParaTodosOsTiposDePessoa ? publicoNaoContribuinte : null))
                    .SetarPercentualParaIndustria(
                        industria.IsNotNull() ? industria : (assumirTributacaoParaTodosOsTiposDePessoa ? publicoNaoContribuinte : null))
                    .SetarPercentualParaIndustriaSimplesNacional(
                        industria.IsNotNull() ? industria : (assumirTributacaoParaTodosOsTiposDePessoa ? publicoNaoContribuinte : null));


            PercentualReformaTributaria publico;

            // With no current record, or with the flag set, the public percentage comes from the
            // flag alone: the adjusted copy when true, null when false.
            if (!tributacaoIbsCbsAtual.IsNotNull() || assumirTributacaoParaTodosOsTiposDePessoa)
            {
                publico = assumirTributacaoParaTodosOsTiposDePessoa ? publicoNaoContribuinte : null;
            }
            else
            {
                // An existing entry for the processed UF takes priority; failing that, the
                // emitter's home-UF entry supplies the public percentage, which may itself be
                // null.
                var existeUfAtual = tributacaoIbsCbsAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == uf.Uf).IsNotNull() ?? false;

                publico = existeUfAtual
                    ? tributacaoIbsCbsAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == uf.Uf)?.Publico
                    : uftributacaoReformaTributaria?.Publico;
            }

            var ufTributacaoReformaTributaria = ufTributacaoReformaTributariaFactoryBase
                .SetarPercentualParaPublico(publico)
                  .SetarPercentualParaProdutorRuralPessoaFisica(
                        produtorRuralPessoaFisica.IsNotNull() ? produtorRuralPessoaFisica : (assumirTributacaoParaTodosOsTiposDePessoa ? publicoNaoContribuinte : null))
                  .SetarPercentualParaProdutorRuralPessoaJuridica(
                        produtorRuralPessoaJuridica.IsNotNull() ? produtorRuralPessoaJuridica : (assumirTributacaoParaTodosOsTiposDePessoa ? publicoNaoContribuinte : null))
                  .Criar();

            // Only reached after the full UF entry is built, so a false return always means
            // nothing was added.
            tributacaoIbsCbsFactory.AdicionarUfTributacao(ufTributacaoReformaTributaria);
            return true;
        }

        /// <summary>
        /// Picks the earliest-starting period that covers the current time; if none does, the
        /// earliest period overall; if the list is empty, returns null. Example: periods starting
        /// Jan 2026 and Jan 2027, with now in mid-2026, selects the first; with now in 2025,
        /// neither covers it and the Jan 2026 period is used.
        /// </summary>
        private static PercentualReformaTributaria RetornarPercentualReformaTributariaIbsCbs(SaneamentoGradeDadosRtDto dadosRt, OperacaoFiscal operacaoFiscal)
        {
            var periodoDto = dadosRt.Periodos
                .OrderBy(x => x.DataVigenciaInicial)
                .FirstOrDefault(x => x.DataVigenciaInicial <= DateTime.Now && x.DataVigenciaFinal >= DateTime.Now);

            if (periodoDto.IsNull())
            {
                periodoDto = dadosRt.Periodos
                    .OrderBy(x => x.DataVigenciaInicial)
                    .FirstOrDefault();
            }

            if (periodoDto.IsNull())
            {
                return null;
            }

            // Both the CST and the classification code used for the lookup are read from the CBS
            // part of the period.
            var codigoClassificacaoTributariaIbsCbsSelecionado = new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(periodoDto.Cbs.CST.ToInt(), periodoDto.Cbs.ClassificacaoTributaria.ToInt());

            // The fiscal operation id is stored as a string, empty when the id is the default
            // value.
            return FluentFactory<PercentualReformaTributariaFactory>.Init()
                .SetarCodigoSituacaoTributaria(periodoDto.Cbs.CST.ToInt())
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToStringEmptyWhenDefault())
                .SetarPercentualIcmsProgressivo(periodoDto.PercentualIcmsUtilizado)
                .SetarClassificaoTributaria(codigoClassificacaoTributariaIbsCbsSelecionado)
                .SetarAliquotaIbs(periodoDto.Ibs.AliquotaEstadual)
                .SetarAliquotaIbsMunicipio(periodoDto.Ibs.AliquotaMunicipal)
                .SetarAliquotaCbs(periodoDto.Cbs.Aliquota)
                .SetarPercentualReducaoAliquotaIbs(periodoDto.Ibs.Reducao)
                .SetarPercentualReducaoAliquotaCbs(periodoDto.Cbs.Reducao)
                .SetarPercentualReducaoAliquotaIbsMunicipio(periodoDto.Ibs.Reducao)
                .SetarCodigoCreditoPresumido(new CodigoCreditoPresumidoIbsCbsValueObjectRepository().ObterCodigoCreditoPresumidoIbsCbs(1))
                .Criar();
        }

        /// <summary>
        /// Returns the IS reference id for a group, reusing a cached id keyed by
        /// `ObterChaveIbsCbsIs` so groups sharing a key create only one record.
        /// </summary>
        private async Task<ObjectId> ObterTributacaoReformaTributariaIsReferencia(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            // The copy is taken on every call, including cache hits, and is kept in a shared field
            // for other methods of the class.
            _grupoOriginal = Clone.ObjectGraph(grupo);

            // Must run before the dictionary is read below.
            await GarantirCacheReferenciasIMendesSaneamentoGrade();

            // Consulta em memoria para evitar consulta repetida ao banco.
            var chaveIs = grupo.ObterChaveIbsCbsIs();

            if (_cacheReferenciasIMendesSaneamentoGrade.Is.TryGetValue(chaveIs, out var referenciaIs))
            {
                return referenciaIs;
            }

            var itemIs = await CriarTributacaoReformaTributariaIs(grupo, saneamentoGradeGrupo, emitente, produtosEmpresa);
            // Cached only after a successful creation; a failed creation throws and leaves the key
            // absent, so a later call will try again.
            _cacheReferenciasIMendesSaneamentoGrade.Is[chaveIs] = itemIs.Id;

            return itemIs.Id;
        }

        /// <summary>
        /// Creates, persists and links an IS record for the group, throwing when no UF could be
        /// included; every failure is also recorded in `_listaErros`.
        /// </summary>
        private async Task<TributacaoIs> CriarTributacaoReformaTributariaIs(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            try
            {
                // The description lists UFs from every rule, while the loop below processes only
                // the first rule's UFs.
                var tributacaoIsBuilder = TributacaoIsFactory.Init()
                    .SetarAtivo(true)
                    .SetarDescricao($"Referência: {(new Random()).Next(1, 9999).ToStringLeftZero(4)} IMENDES UF(s): {string.Join("/", saneamentoGradeGrupo.Regras.SelectMany(x => x.Ufs.Select(y => y.Uf)))}");

                TributacaoIs tributacaoIsAtual = null;

                // The current IS record, used to keep existing values, is taken from the first
                // product's reference only.
                if (produtosEmpresa?.Any() == true)
                {
                    var produtoEmpresa = HelperObject.To<ProdutoEmpresa>(produtosEmpresa.FirstOrDefault());

                    var tributacaoIsReferencia = produtoEmpresa.TributacaoIsReferencia;

                    tributacaoIsAtual = _tributacaoIsRepositoryRead.GetById(tributacaoIsReferencia);
                }

                var ufsIgnoradas = new List<string>();
                var ufsIncluidas = 0;

                // Each UF has its own try so one failing UF is logged as ignored without stopping
                // the others.
                foreach (var uf in saneamentoGradeGrupo.Regras.FirstOrDefault().Ufs)
                {
                    try
                    {
                        var incluiu = await this.AdicionarUfTributacaoReformaTributariaIs(
                           emitente,
                           tributacaoIsBuilder,
                           uf,
                           saneamentoGradeGrupo.SaneamentoGradeDadosRt,
                           tributacaoIsAtual);

                        if (incluiu)
                        {
                            ufsIncluidas++;
                            continue;
                        }

                        // Ignored UFs carry the IMendes message in parentheses when one exists,
                        // e.g. "SP (message)".
                        var complemento = uf.Mensagem.IsNullOrEmpty() ? string.Empty : $" ({uf.Mensagem})";

                        ufsIgnoradas.Add($"{uf.Uf}{complemento}");
                    }
                    catch (Exception ex)
                    {
                        ufsIgnoradas.Add($"{uf.Uf} ({ex.GetLastException().Message})");
                    }
                }

                // Caught by the outer catch below, so this message is also logged with the group
                // code before being rethrown.
                if (ufsIncluidas == 0)
                {
                    throw new Exception($"Nenhuma UF com grade IS completa retornada pela IMendes. UF(s) ignorada(s): {string.Join("; ", ufsIgnoradas)}");
                }

                // Partial success still creates the record, with a warning listing the skipped
                // UFs.
                if (ufsIgnoradas.Any())
                {
                    _listaErros.Add($"Aviso - Código: {saneamentoGradeGrupo.Codigo} UF(s) ignorada(s) por grade IS incompleta na IMendes: {string.Join("; ", ufsIgnoradas)}");
                }

                var tributacaoIs = tributacaoIsBuilder.Criar();

                await this._tributacaoIsRepositoryWrite.AddAsync(tributacaoIs);

                // Links the new IS record's id to the group's projected form in the
                // grade-sanitation collection.
                var tributacaoProdutoEmpresaToBaseGeral = FluentFactory<TributacaoIMendesSaneamentoGradeFactory>.Init()
                    .SetarTributacaoIsReferencia(tributacaoIs.Id)
                    .SetarGrupo(SaneamentoGradeGrupoProjections.MorfarGrupo(grupo))
                    .Criar();

                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Add(tributacaoProdutoEmpresaToBaseGeral);

                return tributacaoIs;
            }
            catch (Exception ex)
            {
                // Logs the group code with the innermost error message, then rethrows so the
                // caller does not cache an id.
                this._listaErros.Add($"Código: {saneamentoGradeGrupo.Codigo} Erro: {ex.GetLastException().Message}");
                throw;
            }

        }

    }
}
