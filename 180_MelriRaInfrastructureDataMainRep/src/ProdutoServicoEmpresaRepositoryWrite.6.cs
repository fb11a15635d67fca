/*
 * Imports a batch of product tax records and links each product to matching tax configurations,
 * creating any configuration that does not exist yet. All state, federal, IPI and PIS/COFINS
 * taxations and all fiscal operations are loaded into memory once. Each record is then matched
 * against those lists in turn: state taxation, then IPI, then PIS/COFINS, then the federal
 * taxation that pairs the IPI and PIS/COFINS results. Anything created is persisted and also
 * appended to its in-memory list, so later records in the same batch find it instead of creating
 * another. The method ends by writing the chosen references and codes onto the product, and
 * returns a log of created entries and per-record failures.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Data.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite
        : RepositoryPafBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryWrite
    {
        /// <summary>
        /// Takes the records to import and the state (UF) whose IBGE code and acronym are used to
        /// match and build state taxations. It returns informational entries for each taxation
        /// created and an error entry for each record that threw; products updated without creating
        /// anything produce no entry. With an empty input only the initial loads run and an empty
        /// list is returned.
        /// </summary>
        public IList<RetornoInformacaoErroAdvIntegra> AtualizarProdutoServicoAdvIntegra(IEnumerable<RegistroRetornoProdutoServicoAdvIntegra> registrosRetornoProdutoServicosAdvIntegra, UFDto uf)
        {
            // Unfiltered loads: every stored taxation of each kind is read, active or not, and the
            // Ativo check is applied in the in-memory searches below.
            List<TributacaoEstadual> tributacoesEstaduais = GetCollection<TributacaoEstadual>().Find(FilterDefinition<TributacaoEstadual>.Empty).ToList();
            List<TributacaoFederalPersistencia> tributacoesFederais = GetCollection<TributacaoFederalPersistencia>().Find(FilterDefinition<TributacaoFederalPersistencia>.Empty).ToList();
            List<TributacaoIPI> tributacoesIpi = GetCollection<TributacaoIPI>().Find(FilterDefinition<TributacaoIPI>.Empty).ToList();
            List<TributacaoPISCOFINS> tributacoesPisCofins = GetCollection<TributacaoPISCOFINS>().Find(FilterDefinition<TributacaoPISCOFINS>.Empty).ToList();
            IList<RetornoInformacaoErroAdvIntegra> retornoInformacaoErroAdvIntegra = new List<RetornoInformacaoErroAdvIntegra>();
            // The predicate x => true matches every document, the same as the empty filters above.
            // This list feeds PreencherOperacaoFiscal both for loaded and for newly created state
            // taxations.
            List<OperacaoFiscal> operacoesFiscal = GetCollection<OperacaoFiscal>().Find(x => true).ToList();

            // The state search below navigates NaoContribuinte.OperacaoFiscal.Cfop, so every
            // loaded state taxation is filled from the operations list before any record is
            // matched.
            foreach (var elm in tributacoesEstaduais)
                elm.PreencherOperacaoFiscal(operacoesFiscal);

            foreach (var arquivoRetornoProdutoServico in registrosRetornoProdutoServicosAdvIntegra)
            {
                // Per-record isolation: any exception, whether from ToInt parsing, a null
                // navigation or a repository write, becomes an error entry and the loop moves to
                // the next record. Taxations already added for the failing record stay persisted
                // and stay in the in-memory lists.
                try
                {
                    // A match must be active and have an entry for the given state whose
                    // non-contributor CST equals CstOuCsosn and whose CFOP equals the record's.
                    // The ICMS percentage is compared only when the percentual is exactly
                    // PercentualTributado; any other percentual type matches on CST and CFOP
                    // alone.
                    var retornoBusca = tributacoesEstaduais.FirstOrDefault(
                        x => x.Ativo && x.UfsTributacao.Any(y => y.Uf.CodigoIbge == uf.CodigoIbge
                        && y.NaoContribuinte.SituacaoTributaria.Codigo == arquivoRetornoProdutoServico.CstOuCsosn.ToInt()
                        && y.NaoContribuinte.OperacaoFiscal.Cfop.Codigo.Equals(arquivoRetornoProdutoServico.Cfop.ToInt())
                        && (!y.NaoContribuinte.IsExactlyObject<PercentualTributado>() || (((IPercentualIcms)y.NaoContribuinte.To<IPercentualTributado>())?.PercentualIcms ?? 0) == arquivoRetornoProdutoServico.PercentualIcms)));

                    if (retornoBusca == null)
                    {
                        // Resolves the record's CFOP through the read repository. When no
                        // operation has that CFOP, it falls back to the operation returned by
                        // OperacaoFiscalCadastroInicial.Obter5102().
                        var operacaoFiscal = _operacaoFiscalRepositoryRead.GetOneBy(x => x.Cfop.Codigo, arquivoRetornoProdutoServico.Cfop.ToInt()) ?? OperacaoFiscalCadastroInicial.Obter5102();
                        // Chooses the ECF tax kind from the CST/CSOSN code. Codes 40, 103 and 203
                        // map to Isencao; 41, 300 and 400 map to NaoTributavel; 60 and 500 map to
                        // SubstituicaoTributaria; any other code maps to Integral. For example,
                        // "500" gives SubstituicaoTributaria and "102" gives Integral.
                        var id = arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 40
                            || arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 103
                            || arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 203
                            ? Tributacao.Isencao
                                : arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 41
                                || arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 300
                                || arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 400
                                ? Tributacao.NaoTributavel
                                    : arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 60 || arquivoRetornoProdutoServico.CstOuCsosn.ToInt() == 500
                                    ? Tributacao.SubstituicaoTributaria
                                    : Tributacao.Integral;
                        // Builds a state taxation with a single entry for this state. It has a
                        // non-contributor percentual with origin 0, base mode 0, a 100% base, and
                        // nominal and effective ICMS both equal to the record's percentage,
                        // referencing the resolved operation's Id. The description records the
                        // state, CST, percentage and CFOP that produced it.
                        var novoRetornoBusca = FluentFactory<TributacaoEstadualFactory>.Init()
                                .SetarDescricao($"Dados da consulta (ADV INTEGRA) - UF: {uf.Sigla} CST/CSOSN: {arquivoRetornoProdutoServico.CstOuCsosn} %: {arquivoRetornoProdutoServico.PercentualIcms} CFOP: {arquivoRetornoProdutoServico.Cfop}")
                                .SetarTributacaoEcf(TributacaoEcf
                                    .Criar()
                                    .ComTributacao(id)
                                    .ComPercentual(arquivoRetornoProdutoServico.PercentualIcms)
                                    .Build())
                                .AdicionarUfTributacao(FluentFactory<UFTributacaoFactory>.Init()
                                    .SetarUf(uf.CodigoIbge)
                                    .SetarPercentualParaNaoContribuinte(
                                        FluentFactory<PercentualFactory>.Init()
                                            .SetarCodigoSituacaoTributaria(arquivoRetornoProdutoServico.CstOuCsosn.ToInt(), false)
                                            .SetarCodigoOrigemMercadoria(0)
                                            .SetarModalidadeBaseCalculo(0)
                                            .SetarPercentualBaseCalculo(100)
                                            .SetarPercentualIcms(arquivoRetornoProdutoServico.PercentualIcms)
                                            .SetarPercentualIcmsEfetivo(arquivoRetornoProdutoServico.PercentualIcms)
                                            .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                            .Criar())
                                    .Criar())
                                .Criar();

                        // Filled from the same in-memory operations list as the loaded taxations,
                        // so it has the same shape when a later record checks it in the search
                        // above.
                        novoRetornoBusca.PreencherOperacaoFiscal(operacoesFiscal);
                        retornoBusca = novoRetornoBusca;

                        _tributacaoEstadualRepositoryWrite.Add(novoRetornoBusca);
                        retornoInformacaoErroAdvIntegra.Add(RetornoInformacaoErroAdvIntegra.Criar().ComIsErro(false).ComInformacao($"Adicionado tributação estadual: {retornoBusca.Id} - {retornoBusca.Descricao}").Build());

                        // Making the new entry visible to later records means a second record with
                        // the same state, CST, CFOP and percentage reuses it.
                        tributacoesEstaduais.Add(retornoBusca);
                    }

                    // IPI match on active, output CST and output percentage. An output that is not
                    // IPITributado counts as 0%, so a record with 0% matches an untaxed output
                    // with the same CST.
                    var retornoTributacaoIpi = tributacoesIpi.FirstOrDefault(x => x.Ativo && x.IpiSaida.CstIPI.Codigo == arquivoRetornoProdutoServico.CstIpi.ToInt() && (x.IpiSaida.To<IPITributado>()?.PercentualIpi ?? 0) == arquivoRetornoProdutoServico.PercentualIpi);

                    if (retornoTributacaoIpi == null)
                    {
                        // New IPI taxation: the entry side is fixed to CST 3 with framework code
                        // 999. The output side takes the record's CST and percentage, with a 100%
                        // base and framework code 999.
                        var novoRetornoTributacaoIpi = FluentFactory<TributacaoIPIFactory>
                                .Init()
                                .SetarDescricao($"Dados da consulta (ADV INTEGRA) - CST IPI: {arquivoRetornoProdutoServico.CstIpi} %: {arquivoRetornoProdutoServico.PercentualIpi}")
                                .SetarCodigoCSTIPIEntrada(3)
                                .SetarCodigoEnquadramentoIPIEntrada(999)
                                .SetarCodigoCSTIPISaida(arquivoRetornoProdutoServico.CstIpi.ToInt())
                                .SetarPercentualBaseCalculoIPISaida(100)
                                .SetarPercentualIPISaida(arquivoRetornoProdutoServico.PercentualIpi)
                                .SetarCodigoEnquadramentoIPISaida(999)
                                .Criar();

                        retornoTributacaoIpi = novoRetornoTributacaoIpi;

                        _tributacaoIpiRepositoryWrite.Add(novoRetornoTributacaoIpi);
                        retornoInformacaoErroAdvIntegra.Add(RetornoInformacaoErroAdvIntegra.Criar().ComIsErro(false).ComInformacao($"Adicionado tributação IPI: {retornoTributacaoIpi.Id} - {retornoTributacaoIpi.Descricao}").Build());

                        tributacoesIpi.Add(retornoTributacaoIpi);
                    }

                    TributacaoPISCOFINS retornoTributacaoPisCofins;

                    // When both nature-of-revenue codes are "-", the search ignores nature of
                    // revenue. In that branch a side that is not IPISCOFINSTributado is read as
                    // 999%, so it only equals a record percentage of 999.
                    if (arquivoRetornoProdutoServico.CodigoNaturezaReceitaPis.Equals("-") && arquivoRetornoProdutoServico.CodigoNaturezaReceitaCofins.Equals("-"))
                    {
                        retornoTributacaoPisCofins = tributacoesPisCofins.FirstOrDefault(
                            x => x.Ativo && x.PISSaida.CstPISCOFINS.Codigo == arquivoRetornoProdutoServico.CstPis.ToInt()
                            && (x.PISSaida.To<IPISCOFINSTributado>()?.Percentual ?? 999) == arquivoRetornoProdutoServico.PercentualPis
                            && x.COFINSSaida.CstPISCOFINS.Codigo == arquivoRetornoProdutoServico.CstCofins.ToInt()
                            && (x.COFINSSaida.To<IPISCOFINSTributado>()?.Percentual ?? 999) == arquivoRetornoProdutoServico.PercentualCofins);
                    }
                    else
                    {
                        // With nature-of-revenue codes present, each side must also match the
                        // record's code, and a side without a nature of revenue is read as 999. A
                        // missing percentage counts as 0 here, and the PIS percentage from the
                        // record is rounded with ArredondarParaDuasCasasDecimais before it is
                        // compared.
                        retornoTributacaoPisCofins = tributacoesPisCofins.FirstOrDefault(
                            x => x.Ativo && x.PISSaida.CstPISCOFINS.Codigo == arquivoRetornoProdutoServico.CstPis.ToInt()
                            && (x.PISSaida.To<IPISCOFINSTributado>()?.Percentual ?? 0) == arquivoRetornoProdutoServico.PercentualPis.ArredondarParaDuasCasasDecimais()
                            && (x.PISSaida.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 999) == arquivoRetornoProdutoServico.CodigoNaturezaReceitaPis.ToInt()
                            && x.COFINSSaida.CstPISCOFINS.Codigo == arquivoRetornoProdutoServico.CstCofins.ToInt()
                            && (x.COFINSSaida.To<IPISCOFINSTributado>()?.Percentual ?? 0) == arquivoRetornoProdutoServico.PercentualCofins
                            && (x.COFINSSaida.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo ?? 999) == arquivoRetornoProdutoServico.CodigoNaturezaReceitaCofins.ToInt());
                    }

                    if (retornoTributacaoPisCofins == null)
                    {
                        // New PIS/COFINS taxation: both entry CSTs are fixed at 71. Each output
                        // side takes the record's CST, percentage and nature-of-revenue code, with
                        // a 100% base, deduction from the net total enabled and ICMS deduction
                        // from the base disabled.
                        var novoRetornoTributacaoPisCofins = FluentFactory<TributacaoPISCOFINSFactory>
                                .Init()
                                .SetarDescricao(
                                    $"Dados da consulta (ADV INTEGRA) - CST PIS: {arquivoRetornoProdutoServico.CstPis} %: {arquivoRetornoProdutoServico.PercentualPis}" +
                                    $" CST COFINS: {arquivoRetornoProdutoServico.CstCofins} %: {arquivoRetornoProdutoServico.PercentualCofins}")
                                .SetarCodigoCSTPISEntrada(71)
                                .SetarCodigoCSTCOFINSEntrada(71)
                                .SetarCodigoCSTPISSaida(arquivoRetornoProdutoServico.CstPis.ToInt())
                                .SetarPercentualBaseCalculoPISSaida(100)
                                .SetarPercentualPISSaida(arquivoRetornoProdutoServico.PercentualPis)
                                .SetarCodigoNaturezaReceitaPISSaida(arquivoRetornoProdutoServico.CodigoNaturezaReceitaPis.ToInt())
                                .SetarAbaterValorDoTotalLiquidoPISSaida(true)
                                .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(false)
                                .SetarCodigoCSTCOFINSSaida(arquivoRetornoProdutoServico.CstCofins.ToInt())
                                .SetarPercentualBaseCalculoCOFINSSaida(100)
                                .SetarPercentualCOFINSSaida(arquivoRetornoProdutoServico.PercentualCofins)
                                .SetarCodigoNaturezaReceitaCOFINSSaida(arquivoRetornoProdutoServico.CodigoNaturezaReceitaCofins.ToInt())
                                .SetarAbaterValorDoTotalLiquidoCOFINSSaida(true)
                                .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(false)
                                .Criar();

                        retornoTributacaoPisCofins = novoRetornoTributacaoPisCofins;

                        tributacoesPisCofins.Add(novoRetornoTributacaoPisCofins);
                        _tributacaoPisCofinsRepositoryWrite.Add(novoRetornoTributacaoPisCofins);
                        retornoInformacaoErroAdvIntegra.Add(RetornoInformacaoErroAdvIntegra.Criar().ComIsErro(false).ComInformacao($"Adicionado tributação PIS/COFINS: {retornoTributacaoPisCofins.Id} - {retornoTributacaoPisCofins.Descricao}").Build());

                        tributacoesPisCofins.Add(retornoTributacaoPisCofins);
                    }

                    // A federal taxation is identified by the pair of references it holds. A new
                    // IPI or PIS/COFINS entry created above therefore never matches an existing
                    // federal taxation, and a new one is created. Both operands are non-null here
                    // because each earlier step either found or created its entry.
                    var retornoBuscaTributaca = tributacoesFederais.FirstOrDefault(x => x.Ativo && x.TributacaoIpiReferencia == retornoTributacaoIpi.Id && x.TributacaoPisCofinsReferencia == retornoTributacaoPisCofins.Id);

                    if (retornoBuscaTributaca == null)
                    {
                        // Links the federal taxation to the IPI and PIS/COFINS objects chosen
                        // above and describes it by their output CSTs.
                        var tributacaoFederal = FluentFactory<TributacaoFederalFactory>
                                .Init()
                                .SetarDescricao($"Dados da consulta (ADV INTEGRA) - CST PIS Saída: {retornoTributacaoPisCofins.PISSaida.CstPISCOFINS.Codigo} CST COFINS Saída: {retornoTributacaoPisCofins.COFINSSaida.CstPISCOFINS.Codigo}")
                                .SetarTributacaoIPI(retornoTributacaoIpi)
                                .SetarTributacaoPISCOFINS(retornoTributacaoPisCofins)
                                .Criar();

                        retornoBuscaTributaca = tributacaoFederal;
                        tributacoesFederais.Add(tributacaoFederal);
                        _tributacaoFederalRepositoryWrite.Add(tributacaoFederal);
                        retornoInformacaoErroAdvIntegra.Add(RetornoInformacaoErroAdvIntegra.Criar().ComIsErro(false).ComInformacao($"Adicionado tributação federal: {retornoBuscaTributaca.Id} - {retornoBuscaTributaca.Descricao}").Build());

                        tributacoesFederais.Add(retornoBuscaTributaca);
                    }

                    // A ProdutoEmpresa repository is created for every record.
                    var produtoRepositorioWrite = new RepositoryWrite<ProdutoEmpresa>();
                    // Four single-field updates are keyed by the record's IdProdutoServicoEmpresa
                    // parsed with TryParseReferencia. CEST and NCM are stored as digits only
                    // through ApenasNumeros. The taxation references use the Ids of the entries
                    // found or added above, so these writes come after all lookups.
                    produtoRepositorioWrite.AtualizarCampo(arquivoRetornoProdutoServico.IdProdutoServicoEmpresa.TryParseReferencia(), produtoEmpresa => produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria, arquivoRetornoProdutoServico.Cest.ApenasNumeros());
                    AtualizarCampo(arquivoRetornoProdutoServico.IdProdutoServicoEmpresa.TryParseReferencia(), produtoEmpresa => produtoEmpresa.NcmNbs.Codigo, arquivoRetornoProdutoServico.Ncm.ApenasNumeros());
                    produtoRepositorioWrite.AtualizarCampo(arquivoRetornoProdutoServico.IdProdutoServicoEmpresa.TryParseReferencia(), produtoEmpresa => produtoEmpresa.TributacaoEstadualReferencia, retornoBusca.Id);
                    AtualizarCampo(arquivoRetornoProdutoServico.IdProdutoServicoEmpresa.TryParseReferencia(), produtoEmpresa => produtoEmpresa.TributacaoFederalReferencia, retornoBuscaTributaca.Id);
                }
                catch (Exception e)
                {
                    // The error text carries the record's product Id, its description and the
                    // exception message, so a failed record can be traced in the returned list.
                    retornoInformacaoErroAdvIntegra.Add(RetornoInformacaoErroAdvIntegra.Criar().ComIsErro(true).ComInformacao($"Erro ao importar Id: {arquivoRetornoProdutoServico.IdProdutoServicoEmpresa} - Descrição: {arquivoRetornoProdutoServico.Descricao}. Mensagem: {e.Message}").Build());
                }
            }

            // The list mixes informational entries (ComIsErro(false)) and error entries
            // (ComIsErro(true)) in processing order.
            return retornoInformacaoErroAdvIntegra;
        }
    }
}
