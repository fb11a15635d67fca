/*
 * Resolves a federal tax reference (IPI plus PIS/COFINS) for a fiscal rule group and an emitter,
 * and queries the product lookup log. ObterTributacaoFederalReferencia copies the incoming group
 * into the shared field _grupoRegraFiscalOriginal, may force the IPI values, and reuses the first
 * active TributacaoFederal whose three keys match. When none matches, CriarTributacaoFederal
 * builds one from IPI and PIS/COFINS records, reusing or creating each, plus a link record holding
 * the copied group; it reads that copy, so the lookup must run first. Simples Nacional regimes get
 * their PIS/COFINS CSTs remapped, and failures are appended to _listaErros and rethrown.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Core.Contracts.CadastrosModulo;
    using Core.Projections.CadastrosProjection.ConsultasProduto;
    using Core.Projections.CadastrosProjection.IMendes;
    using Domain.Core;
    using Domain.Main.Aggregates;
    using Dto.Cadastros.ConsultasProduto;
    using Dto.Cadastros.ConsultasProdutoIMendes;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Enum.IMendes;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Model.RegimesTributario;
    using MongoDB.Bson;
    using NClone;
    using Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;

    public partial class IMendesAppService : IIMendesAppService {
        private async Task<KeyValuePair<ObjectId, string>> ObterTributacaoFederalReferencia(GrupoRegraFiscalDto grupoRegraFiscal, Emitente emitente) {
            // Deep copy taken before any mutation; CriarTributacaoFederal stores this copy in the
            // link record, so it keeps the group's IPI values rather than the forced "53" and 0
            // below.
            _grupoRegraFiscalOriginal = Clone.ObjectGraph(grupoRegraFiscal);
            // Forces IPI output CST "53" at 0% for any of the three Simples Nacional regimes, for
            // an emitter with no IMendes data, or for an industrial one; later key comparisons use
            // these forced values.
            if (emitente.RegimeTributario.Is<SimplesNacional>() || emitente.RegimeTributario.Is<SimplesNacionalMei>() || emitente.RegimeTributario.Is<SimplesNacionalMe>() ||
                HelperObject.IsNull(emitente.IMendes) || emitente.IMendes?.TipoAtividade == TipoDeAtividade.Industrial)
            {
                grupoRegraFiscal.Ipi.CstSaida = "53";
                grupoRegraFiscal.Ipi.Percentual = 0;
            }

            // Fetches every active federal tax as a single page (page 1, size int.MaxValue) with
            // an empty filter text, so the match below runs in memory.
            var tributacaoFederalList = await _tributacaoFederalRepositoryRead.Find(EntitySpecification<TributacaoFederal>.Ativo(), string.Empty, 1, int.MaxValue, SortType.Ascending, null);

            // All three keys must match: the IPI key computed for this emitter, plus the PIS and
            // COFINS keys the group computes for the emitter's regime; the first match in
            // ascending order wins.
            var tributacaoFederal = tributacaoFederalList.Lista.FirstOrDefault(x => x.TributacaoIpi.ObterChaveIpi(emitente).Equals(grupoRegraFiscal.Ipi.ChaveIpi) &&
                                                                                    x.TributacaoPisCofins.ChavePis.Equals(grupoRegraFiscal.PisCofins.ObterChavePis(emitente.RegimeTributario)) &&
                                                                                    x.TributacaoPisCofins.ChaveCofins.Equals(grupoRegraFiscal.PisCofins.ObterChaveCofins(emitente.RegimeTributario)));
            // No match means a new federal tax, with its parts and link record, is created and
            // persisted.
            if (HelperObject.IsNull(tributacaoFederal)) {
                tributacaoFederal = await CriarTributacaoFederal(grupoRegraFiscal, emitente);
            }
            // Only the Id and description are returned, as a key/value pair.
            return new KeyValuePair<ObjectId, string>(tributacaoFederal.Id, tributacaoFederal.Descricao);           
        }

        private async Task<TributacaoFederal> CriarTributacaoFederal(GrupoRegraFiscalDto grupoRegraFiscal, Emitente emitente)
        {
            try {
                // PIS and COFINS CSTs both come from the same output CST and NRI, so the two
                // values are always equal.
                var cstPisAux = RetornarCstPisCofinsSaida(emitente.RegimeTributario, grupoRegraFiscal.PisCofins.CstSai, grupoRegraFiscal.PisCofins.Nri.ToStringEmptyWhenNull());
                var cstCofinsAux = RetornarCstPisCofinsSaida(emitente.RegimeTributario, grupoRegraFiscal.PisCofins.CstSai, grupoRegraFiscal.PisCofins.Nri.ToStringEmptyWhenNull());

                // Same IPI override as in the lookup, applied again so the description and the IPI
                // record built below use it.
                if (emitente.RegimeTributario.Is<SimplesNacional>() || emitente.RegimeTributario.Is<SimplesNacionalMei>() || emitente.RegimeTributario.Is<SimplesNacionalMe>() ||
                    HelperObject.IsNull(emitente.IMendes) || emitente.IMendes?.TipoAtividade == TipoDeAtividade.Industrial)
                {
                    grupoRegraFiscal.Ipi.CstSaida = "53";
                    grupoRegraFiscal.Ipi.Percentual = 0;
                }

                // The "NRI: x " segment appears only when RetornarNri gives a non-empty value for
                // the mapped PIS CST; its trailing space keeps the format below spaced.
                var nriAux = string.IsNullOrEmpty(grupoRegraFiscal.PisCofins.RetornarNri(cstPisAux)) ? string.Empty : string.Format("NRI: {0} ", grupoRegraFiscal.PisCofins.Nri);
                // The reference number comes from Random.Next(1, 9999), i.e. 1 to 9998, padded to
                // four digits, and is not checked for uniqueness. Example: number 42, CST 49, no
                // NRI, IPI 53 gives "Referência: 0042 IMENDES - CST PIS: 49 CST COFINS: 49 CST
                // IPI: 53".
                var tributacaoFederalDescricao = string.Format("Referência: {0} IMENDES - CST PIS: {1} CST COFINS: {2} {3}CST IPI: {4}", HelperInteger.ToStringLeftZero(new Random().Next(1, 9999), 4), cstPisAux, cstCofinsAux, nriAux, grupoRegraFiscal.Ipi.CstSaida);

                // ObterTributacaoPisCofins also rewrites the group's PIS/COFINS entry and output
                // CSTs in place, so the caller's group is changed after this call.
                var tributacaoFederal = FluentFactory<TributacaoFederalFactory>.Init().SetarDescricao(tributacaoFederalDescricao).SetarAtivo(true).SetarTributacaoIPI(ObterTributacaoIpi(grupoRegraFiscal, emitente)).SetarTributacaoPISCOFINS(ObterTributacaoPisCofins(grupoRegraFiscal, emitente)).Criar();

                // Awaited before the link record is built, because that record reads this entity's
                // Id.
                await _tributacaoFederalRepositoryWrite.AddAsync(tributacaoFederal);

                // Link record ties the new federal tax Id to the copied group, converted through
                // MorfarGrupo.
                var tributacaoFederalIMendesAux = FluentFactory<TributacaoFederalIMendesFactory>.Init()
                    .SetarTributacaoFederalReferencia(tributacaoFederal.Id)
                    .SetarGrupo(_grupoRegraFiscalOriginal.MorfarGrupo())
                    .Criar();

                _tributacaoFederalIMendesRepositoryWrite.Add(tributacaoFederalIMendesAux);
                return tributacaoFederal;
            } catch (Exception ex) {
                // Logs the group's code with the message from GetLastException, then rethrows so
                // the caller still sees the failure.
                _listaErros.Add(string.Format("Código: {0} Erro: {1}", grupoRegraFiscal.Codigo, ex.GetLastException().Message));
                throw;
            }
        }

        /// <summary>
        /// For the three Simples Nacional regimes, entry CSTs "70" to "75" are kept and any other
        /// becomes "98" (e.g. "50" gives "98"); other regimes keep the CST unchanged.
        /// </summary>
        private string RetornarCstPisCofinsEntrada(RegimeTributario regimeTributario, string cstPisCofins) {
            if (regimeTributario.Is<SimplesNacional>() || regimeTributario.Is<SimplesNacionalMei>() || regimeTributario.Is<SimplesNacionalMe>()) {
                switch (cstPisCofins) {
                    case "70":
                    case "71":
                    case "72":
                    case "73":
                    case "74":
                    case "75":
                        return cstPisCofins;
                    default:
                        return "98";
                }
            }

            return cstPisCofins;
        }

        /// <summary>
        /// For the three Simples Nacional regimes, output CSTs "04" and "05" are kept, "06" is kept
        /// only with NRI "918", and everything else becomes "49" (e.g. "06" with NRI "999" gives
        /// "49"); other regimes keep the CST unchanged.
        /// </summary>
        private string RetornarCstPisCofinsSaida(RegimeTributario regimeTributario, string cstPisCofins, string nri) {
            if (regimeTributario.Is<SimplesNacional>() || regimeTributario.Is<SimplesNacionalMei>() || regimeTributario.Is<SimplesNacionalMe>()) {
                switch (cstPisCofins) {
                    case "04":
                    case "05":
                        return cstPisCofins;
                    case "06":
                        return nri.Equals("918") ? cstPisCofins : "49";
                    default:
                        return "49";
                }
            }

            return cstPisCofins;
        }

        /// <summary>
        /// Reuses the first active IPI record whose key, computed for this emitter, equals the
        /// group's IPI key; otherwise builds a new one from the group's IPI data.
        /// </summary>
        private TributacaoIPI ObterTributacaoIpi(GrupoRegraFiscalDto grupo, Emitente emitente) {
            try {
                var tributacaoIpi = _tributacaoIpiRepositoryRead.GetByFields(x => x.Ativo).FirstOrDefault(x => x.ObterChaveIpi(emitente).Equals(grupo.Ipi.ChaveIpi));
                if (HelperObject.IsNotNull(tributacaoIpi)) {
                    return tributacaoIpi;
                }

                // New IPI record: entry CST fixed at 2, output CST and percentage taken from the
                // group, the same enquadramento code on both sides, and an output calculation base
                // of 100%.
                var tributacaoIpiAux = FluentFactory<TributacaoIPIFactory>.Init().SetarDescricao(
                    string.Format("Referência: {0} IMENDES - CST Saída: {1} %: {2} CST Entrada: {3}", HelperInteger.ToStringLeftZero(new Random().Next(1, 9999), 4), grupo.Ipi.CstSaida, grupo.Ipi.Percentual, grupo.Ipi.CstEntrada))
                    .SetarCodigoCSTIPIEntrada(2)
                    .SetarCodigoCSTIPISaida(grupo.Ipi.CstSaida.ToInt())
                    .SetarCodigoEnquadramentoIPIEntrada(grupo.Ipi.CodigoEnquadramento.ToInt())
                    .SetarCodigoEnquadramentoIPISaida(grupo.Ipi.CodigoEnquadramento.ToInt())
                    .SetarPercentualBaseCalculoIPISaida(100)
                    .SetarPercentualIPISaida(grupo.Ipi.Percentual)
                    .SetarAtivo(true)
                    .Criar();

                // Registered through the write repository without awaiting, unlike the federal tax
                // in CriarTributacaoFederal.
                _tributacaoIpiRepositoryWrite.Add(tributacaoIpiAux);
                return tributacaoIpiAux;
            } catch (Exception ex) {
                // Same error handling as CriarTributacaoFederal: record the group code and
                // message, then rethrow.
                _listaErros.Add(string.Format("Código: {0} Erro: {1}", grupo.Codigo, ex.GetLastException().Message));
                throw;
            }
        }

        private TributacaoPISCOFINS ObterTributacaoPisCofins(GrupoRegraFiscalDto grupo, Emitente emitente) {
            try {
                var listTributacaoPisCofins = _tributacaoPisCofinsRepositoryRead.GetByFields(x => x.Ativo);
                // CSTs are remapped before the key lookup, so ObterChavePis and ObterChaveCofins
                // see the mapped codes; the group keeps the mapped values afterwards.
                grupo.PisCofins.CstSai = RetornarCstPisCofinsSaida(emitente.RegimeTributario, grupo.PisCofins.CstSai, grupo.PisCofins.Nri.ToStringEmptyWhenNull());
                grupo.PisCofins.CstEnt = RetornarCstPisCofinsEntrada(emitente.RegimeTributario, grupo.PisCofins.CstEnt);

                // A reused record must match both the PIS and the COFINS key.
                var tributacaoPisCofins = listTributacaoPisCofins.FirstOrDefault(x => x.ChavePis.Equals(grupo.PisCofins.ObterChavePis(emitente.RegimeTributario)) &&
                                                                                      x.ChaveCofins.Equals(grupo.PisCofins.ObterChaveCofins(emitente.RegimeTributario)));
                if (HelperObject.IsNotNull(tributacaoPisCofins)) {
                    return tributacaoPisCofins;
                }

                // The COFINS part of the description also prints CstSai. Each base percentage
                // comes from RetornarBaseCalculoPisCofins for that side's CST and rate, and the
                // revenue nature code falls back to 101 when Nri is null or empty.
                var tributacaoPisCofinsAux = FluentFactory<TributacaoPISCOFINSFactory>.Init().SetarDescricao(
                                                                                               string.Format("Referência: {0} IMENDES - CST PIS: {1} %: {2} ", HelperInteger.ToStringLeftZero(new Random().Next(1, 9999), 4), grupo.PisCofins.CstSai, grupo.PisCofins.PercentualPis) +
                                                                                               string.Format("CST COFINS: {0} %: {1}", grupo.PisCofins.CstSai, grupo.PisCofins.PercentualCofins))
                                                                                          .SetarCodigoCSTPISEntrada(grupo.PisCofins.CstEnt.ToInt())
                                                                                          .SetarPercentualBaseCalculoPISEntrada(RetornarBaseCalculoPisCofins(grupo.PisCofins.CstEnt, grupo.PisCofins.PercentualPis))
                                                                                          .SetarPercentualPISEntrada(grupo.PisCofins.PercentualPis)
                                                                                          .SetarAbaterIcmsBaseCalculoPisCofinsPISEntrada(false)
                                                                                          .SetarCodigoCSTCOFINSEntrada(grupo.PisCofins.CstEnt.ToInt())
                                                                                          .SetarPercentualBaseCalculoCOFINSEntrada(RetornarBaseCalculoPisCofins(grupo.PisCofins.CstEnt, grupo.PisCofins.PercentualCofins))
                                                                                          .SetarPercentualCOFINSEntrada(grupo.PisCofins.PercentualCofins)
                                                                                          .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSEntrada(false)
                                                                                          .SetarCodigoCSTPISSaida(grupo.PisCofins.CstSai.ToInt())
                                                                                          .SetarPercentualBaseCalculoPISSaida(RetornarBaseCalculoPisCofins(grupo.PisCofins.CstSai, grupo.PisCofins.PercentualPis))
                                                                                          .SetarPercentualPISSaida(grupo.PisCofins.PercentualPis)
                                                                                          .SetarCodigoNaturezaReceitaPISSaida(string.IsNullOrEmpty(grupo.PisCofins.Nri) ? 101 : grupo.PisCofins.Nri.ToInt())
                                                                                          .SetarAbaterValorDoTotalLiquidoPISSaida(true)
                                                                                          .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(false)
                                                                                          .SetarCodigoCSTCOFINSSaida(grupo.PisCofins.CstSai.ToInt())
                                                                                          .SetarPercentualBaseCalculoCOFINSSaida(RetornarBaseCalculoPisCofins(grupo.PisCofins.CstSai, grupo.PisCofins.PercentualCofins))
                                                                                          .SetarPercentualCOFINSSaida(grupo.PisCofins.PercentualCofins)
                                                                                          .SetarCodigoNaturezaReceitaCOFINSSaida(string.IsNullOrEmpty(grupo.PisCofins.Nri) ? 101 : grupo.PisCofins.Nri.ToInt())
                                                                                          .SetarAbaterValorDoTotalLiquidoCOFINSSaida(true)
                                                                                          .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(false)
                                                                                          .SetarAtivo(true)
                                                                                          .Criar();

                // Registered without awaiting, like the IPI record.
                _tributacaoPisCofinsRepositoryWrite.Add(tributacaoPisCofinsAux);
                return tributacaoPisCofinsAux;
            } catch (Exception ex) {
                _listaErros.Add(string.Format("Código: {0} Erro: {1}", grupo.Codigo, ex.GetLastException().Message));
                throw;
            }
        }

        /// <summary>
        /// Gives a calculation base of 100% only when the CST is in the listed set and the rate is
        /// above zero, otherwise 0. Examples: "01" with 1.65 gives 100, "01" with 0 gives 0, "06"
        /// with 1.65 gives 0.
        /// </summary>
        private decimal RetornarBaseCalculoPisCofins(string cstPisCofins, decimal aliquota) {
            switch (cstPisCofins) {
                case "01":
                case "02":
                case "03":
                case "05":
                case "49":
                case "50":
                case "51":
                case "52":
                case "53":
                case "54":
                case "55":
                case "56":
                case "60":
                case "61":
                case "62":
                case "63":
                case "64":
                case "65":
                case "66":
                case "67":
                case "99":
                    return aliquota > 0 ? 100 : 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds a specification step by step from inclusion date, optional product reference and
        /// UF, then projects the matching log entries to DTOs.
        /// </summary>
        public async Task<IEnumerable<ConsultaProdutoIMendesLogDto>> ObterConsultaProdutoLog(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia, string uf) {
            // The inclusion-date range is the only filter that always applies.
            var specification = EntityBaseSpecification<ConsultaProdutoIMendesLog>.PorDataInclusao(dataInicial, dataFinal);
            if (!string.IsNullOrEmpty(produtoServicoEmpresaReferencia)) {
                // Product filter only when a reference string is given; it is parsed through
                // HelperObjectId.TryParseReferencia before filtering.
                specification = ConsultaProdutoIMendesLogSpecification.PorProdutoServicoEmpresaReferencia(specification, HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia));
            }

            // "Todas" disables the UF filter; any other value is passed on as the IBGE UF code
            // filter.
            if (!uf.Equals("Todas")) {
                specification = ConsultaProdutoIMendesLogSpecification.PorCodigoIbgeUf(specification, uf);
            }

            var list = await _consultaProdutoLogRepositoryRead.FindAsync(specification);
            // Entities are mapped to ConsultaProdutoIMendesLogDto through the projection
            // extension.
            return list.ProjectedAsCollectionDto();
        }
    }
}
