/*
 * For each product/service return record, finds or creates matching state (ICMS), IPI, PIS/COFINS,
 * combined federal and IBS/CBS taxation records, then writes their references and several fiscal
 * fields onto the product document. Every taxation collection is read once into a mutable
 * in-memory list, and the non-contributor percentages get their fiscal operation objects attached
 * so CFOP can be compared in memory. Each newly created record is both persisted through its write
 * repository and appended to its list, so later input records in the same batch reuse it instead
 * of creating a duplicate. Each input record runs inside its own try/catch, so a failure adds an
 * error entry and the loop moves on to the next record.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite : RepositoryPafBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryWrite
    {

        public IList<RetornoInformacaoErro> AtualizarProdutoServico(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, UFDto uf)
        {
            // The empty filter loads inactive state taxations too. The Ativo check is applied
            // later, during matching.
            var TributacoesEstaduais = GetCollection<TributacaoEstadual>().Find(FilterDefinition<TributacaoEstadual>.Empty).ToList();
            // All fiscal operations are read once so that each percentage's
            // OperacaoFiscalReferencia can be resolved without further queries.
            var OperacoesFiscais = _operacaoFiscalRepositoryRead.Find(EntitySpecification<OperacaoFiscal>.All());

            // Attaches the referenced fiscal operation to each record's non-contributor
            // percentage, because the state matching below reads OperacaoFiscal?.Cfop?.Codigo from
            // it. When no operation has that Id, FirstOrDefault yields null and a list holding
            // null is passed, so the CFOP comparison cannot succeed for that record.
            foreach (var tributacao in TributacoesEstaduais)
            {
                var percentualNaoContribuinte = tributacao.ObterPercentualNaoContribuinte();

                var operacaoFiscal = OperacoesFiscais.FirstOrDefault(x => x.Id.Equals(percentualNaoContribuinte.OperacaoFiscalReferencia));

                percentualNaoContribuinte.PreencherOperacaoFiscal(new List<OperacaoFiscal> { operacaoFiscal });
            }

            // Federal rows only link an IPI record and a PIS/COFINS record by Id. Those two lists
            // are matched first, and the federal row is then found by that pair.
            var TributacoesFederal = GetCollection<TributacaoFederalPersistencia>().Find(FilterDefinition<TributacaoFederalPersistencia>.Empty).ToList();
            var TributacoesIPI = GetCollection<TributacaoIPI>().Find(FilterDefinition<TributacaoIPI>.Empty).ToList();
            var TributacoesPisCofins = GetCollection<TributacaoPISCOFINS>().Find(FilterDefinition<TributacaoPISCOFINS>.Empty).ToList();
            var listaTributacoesReformaTributaria = GetCollection<TributacaoIbsCbs>().Find(FilterDefinition<TributacaoIbsCbs>.Empty).ToList();

            // Applies the same fiscal-operation wiring to the IBS/CBS records as was done for the
            // state records.
            foreach (var tributacao in listaTributacoesReformaTributaria)
            {
                var percentualNaoContribuinte = tributacao.ObterPercentualNaoContribuinte();

                var operacaoFiscal = OperacoesFiscais.FirstOrDefault(x => x.Id.Equals(percentualNaoContribuinte.OperacaoFiscalReferencia));

                percentualNaoContribuinte.PreencherOperacaoFiscal(new List<OperacaoFiscal> { operacaoFiscal });
            }


            // Receives one informational entry per created taxation record and one error entry per
            // failed input record. An input record that reuses only existing taxations adds
            // nothing here.
            List<RetornoInformacaoErro> retornoInformacaoErroArquivo = new List<RetornoInformacaoErro>();

            foreach (var arquivoRetornoProdutoServico in registrosRetornoProdutoServicos)
            {
                // The try spans the whole record. If an exception happens partway, the taxations
                // already created for that record stay persisted and stay in the lists.
                try
                {
                    // A match requires an active record with a UF entry for the same IBGE code,
                    // the same CST, the same ICMS percent (0 when the percentage is not an
                    // IPercentualIcms) and the same CFOP. Example: CST "60", 0% and CFOP "5405"
                    // match a state record whose UF entry has CST 60, no ICMS percent and an
                    // operation with CFOP 5405.
                    var tributacaoEstadual = TributacoesEstaduais.FirstOrDefault(x => x.Ativo
                        && x.UfsTributacao.Any(y => y.Uf.CodigoIbge == uf.CodigoIbge
                            && y.NaoContribuinte.SituacaoTributaria.Codigo == arquivoRetornoProdutoServico.Cst.ToInt()
                            && (y.NaoContribuinte.To<IPercentualIcms>()?.PercentualIcms ?? 0) == arquivoRetornoProdutoServico.PercentualIcms
                            && (y.NaoContribuinte.OperacaoFiscal?.Cfop?.Codigo == arquivoRetornoProdutoServico.Cfop.ToInt())));

                    if (tributacaoEstadual == null)
                    {

                        // Looks up the operation by the record's CFOP and falls back to the CFOP
                        // of the 5102 initial registration. If neither exists, operacaoFiscal.Id
                        // below throws, and the record ends in the catch block.
                        var operacaoFiscal = _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(arquivoRetornoProdutoServico.Cfop.ToInt()));

                        if (operacaoFiscal.IsNull())
                            operacaoFiscal = _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(OperacaoFiscalCadastroInicial.Obter5102().Cfop.Codigo));

                        var cst = arquivoRetornoProdutoServico.Cst.ToInt();
                        // Maps the CST to the ECF taxation kind. For example, 41 gives
                        // SubstituicaoTributaria, 500 gives ICMSSTAnteriormente, and any unlisted
                        // CST such as 0 or 102 falls to ICMS.
                        var tributacaoEcfEnum = cst switch
                            {
                                //FCP/ST
                                40 or 103 or 203 => Tributacao.FCP,
                                //Substituição Tributária
                                41 or 300 or 400 => Tributacao.SubstituicaoTributaria,
                                //ICMS ST recolhido anteriormente
                                60 or 500 => Tributacao.ICMSSTAnteriormente,
                                _ => Tributacao.ICMS
                            };

                        // Builds a state taxation with a single UF entry. Its non-contributor
                        // percentage takes the CST, ICMS percent and fiscal operation from the
                        // record, with origin 0, base modality 0 and a 100% calculation base. The
                        // UF sigla and ECF kind go into the description.
                        tributacaoEstadual = FluentFactory<TributacaoEstadualFactory>.Init()
                            .SetarDescricao($"Adicionada automaticamente - {uf.Sigla} - {tributacaoEcfEnum.RetornarDescricao()}")
                            .SetarTributacaoEcf(TributacaoEcf.Criar()
                                .ComTributacao(tributacaoEcfEnum)
                                .ComPercentual(arquivoRetornoProdutoServico.PercentualIcms).Build())
                            .AdicionarUfTributacao(FluentFactory<UFTributacaoFactory>.Init()
                                .SetarUf(uf.CodigoIbge)
                                .SetarPercentualParaNaoContribuinte(FluentFactory<PercentualFactory>.Init()
                                    .SetarCodigoSituacaoTributaria(cst)
                                    .SetarCodigoOrigemMercadoria(0)
                                    .SetarModalidadeBaseCalculo(0)
                                    .SetarPercentualBaseCalculo(100)
                                    .SetarPercentualIcms(arquivoRetornoProdutoServico.PercentualIcms)
                                    .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                    .Criar()).Criar()).Criar();

                        _tributacaoEstadualRepositoryWrite.Add(tributacaoEstadual);

                        // This is informational rather than an error, so the caller can report
                        // what was created automatically.
                        retornoInformacaoErroArquivo.Add(RetornoInformacaoErro.Criar()
                            .ComIsErro(false)
                            .ComInformacao($"Adicionado tributação estadual: {tributacaoEstadual.Descricao}").Build());

                        // Appending to the in-memory list lets later records in the batch match
                        // the new taxation without querying again.
                        TributacoesEstaduais.Add(tributacaoEstadual);
                    }

                    // This is assigned only after the IPI and PIS/COFINS records are resolved,
                    // because the federal row is looked up by their Ids.
                    TributacaoFederalPersistencia tributacaoFederal;

                    // IPI matching compares only the active flag, the output CST and the output
                    // IPI percent (0 when the output is not IPITributado). Entry-side settings are
                    // ignored.
                    var tributacaoIpi = TributacoesIPI.FirstOrDefault(x => x.Ativo
                        && x.IpiSaida.CstIPI.Codigo == arquivoRetornoProdutoServico.CstIpi.ToInt()
                        && (x.IpiSaida.To<IPITributado>()?.PercentualIpi ?? 0) == arquivoRetornoProdutoServico.PercentualIpi);


                    if (tributacaoIpi == null)
                    {
                        // The entry side is fixed to CST 3 with enquadramento 999. The output side
                        // takes its CST and percent from the record, with a 100% calculation base.
                        tributacaoIpi =  FluentFactory<TributacaoIPIFactory>.Init()
                            .SetarDescricao($"Adicionada automaticamente")
                            .SetarCodigoCSTIPIEntrada((int)CSTIPI._3_OutrasEntradas)
                            .SetarCodigoEnquadramentoIPIEntrada((int)CodigoEnquadramentoIpi._999_EnquadramentoLegalDoIpiNaoInformado)
                            .SetarCodigoCSTIPISaida(arquivoRetornoProdutoServico.CstIpi.ToInt())
                            .SetarPercentualBaseCalculoIPISaida(100)
                            .SetarPercentualIPISaida(arquivoRetornoProdutoServico.PercentualIpi)
                            .SetarCodigoEnquadramentoIPISaida((int)CodigoEnquadramentoIpi._999_EnquadramentoLegalDoIpiNaoInformado).Criar();

                        _tributacaoIpiRepositoryWrite.Add(tributacaoIpi);

                        retornoInformacaoErroArquivo.Add(RetornoInformacaoErro.Criar()
                            .ComIsErro(false)
                            .ComInformacao($"Adicionado tributação IPI: {tributacaoIpi.Descricao}").Build());

                        TributacoesIPI.Add(tributacaoIpi);
                    }

                    // Both PIS and COFINS must match on output CST and output percent (0 when not
                    // IPISCOFINSTributado). A mismatch in any of the four values creates a new
                    // record.
                    var tributacaoPisCofins = TributacoesPisCofins.FirstOrDefault(x => x.Ativo
                        && ((PISCOFINS)x.PISSaida).CstPISCOFINS.Codigo == arquivoRetornoProdutoServico.CstPis.ToInt()
                        && (x.PISSaida.To<IPISCOFINSTributado>()?.Percentual ?? 0) == arquivoRetornoProdutoServico.PercentualPis
                        && ((PISCOFINS)x.COFINSSaida).CstPISCOFINS.Codigo == arquivoRetornoProdutoServico.CstCofins.ToInt()
                        && (x.COFINSSaida.To<IPISCOFINSTributado>()?.Percentual ?? 0) == arquivoRetornoProdutoServico.PercentualCofins);

                    if (tributacaoPisCofins == null)
                    {
                        // The entry CSTs are fixed to 71, and both outputs use revenue nature 101
                        // with a 100% base. The net-total deduction flag is set and the ICMS-base
                        // deduction flag is cleared. CSTs and percents come from the record.
                        tributacaoPisCofins = FluentFactory<TributacaoPISCOFINSFactory>.Init()
                            .SetarDescricao($"Adicionada automaticamente")
                            .SetarCodigoCSTPISEntrada((int)CSTPISCOFINS._71_OutrasOperacaoAquisicao)
                            .SetarCodigoCSTCOFINSEntrada((int)CSTPISCOFINS._71_OutrasOperacaoAquisicao)
                            .SetarCodigoCSTPISSaida(arquivoRetornoProdutoServico.CstPis.ToInt())
                            .SetarPercentualBaseCalculoPISSaida(100)
                            .SetarPercentualPISSaida(arquivoRetornoProdutoServico.PercentualPis)
                            .SetarCodigoNaturezaReceitaPISSaida(101)
                            .SetarAbaterValorDoTotalLiquidoPISSaida(true)
                            .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(false)
                            .SetarCodigoCSTCOFINSSaida(arquivoRetornoProdutoServico.CstCofins.ToInt())
                            .SetarPercentualBaseCalculoCOFINSSaida(100)
                            .SetarPercentualCOFINSSaida(arquivoRetornoProdutoServico.PercentualCofins)
                            .SetarCodigoNaturezaReceitaCOFINSSaida(101)
                            .SetarAbaterValorDoTotalLiquidoCOFINSSaida(true)
                            .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(false)
                            .Criar();

                        _tributacaoPisCofinsRepositoryWrite.Add(tributacaoPisCofins);

                        retornoInformacaoErroArquivo.Add(RetornoInformacaoErro.Criar()
                            .ComIsErro(false)
                            .ComInformacao($"Adicionado tributação PIS/COFINS: {tributacaoPisCofins.Descricao}").Build());

                        TributacoesPisCofins.Add(tributacaoPisCofins);
                    }

                    // The lookup is by Id, so a newly created IPI or PIS/COFINS record always
                    // leads to a new federal row here.
                    tributacaoFederal = TributacoesFederal.FirstOrDefault(x => x.Ativo
                        && x.TributacaoIpiReferencia == tributacaoIpi.Id
                        && x.TributacaoPisCofinsReferencia == tributacaoPisCofins.Id);

                    if (tributacaoFederal == null)
                    {
                        // The description lists the output CSTs of IPI, PIS and COFINS, which
                        // tells the automatically created rows apart.
                        TributacaoFederal novaTributacaoFederal = FluentFactory<TributacaoFederalFactory>.Init()
                            .SetarDescricao($"Adicionada automaticamente - CST IPI Saída: {tributacaoIpi.IpiSaida.CstIPI.Codigo} - CST PIS Saída: {((PISCOFINS)tributacaoPisCofins.PISSaida).CstPISCOFINS.Codigo} - CST COFINS Saída: {((PISCOFINS)tributacaoPisCofins.COFINSSaida).CstPISCOFINS.Codigo}")
                            .SetarTributacaoIPI(tributacaoIpi)
                            .SetarTributacaoPISCOFINS(tributacaoPisCofins).Criar();

                        // Assigned before the Add so that the federal reference written to the
                        // product below uses this instance's Id.
                        tributacaoFederal = novaTributacaoFederal;

                        _tributacaoFederalRepositoryWrite.Add(novaTributacaoFederal);

                        retornoInformacaoErroArquivo.Add(RetornoInformacaoErro.Criar()
                            .ComIsErro(false)
                            .ComInformacao($"Adicionado tributação federal: {tributacaoFederal.Descricao}").Build());

                        TributacoesFederal.Add(tributacaoFederal);
                    }

                    // Stays null when the record lacks either the IBS/CBS CST or the
                    // classification code. In that case the product's IBS/CBS reference is left
                    // untouched further down.
                    TributacaoIbsCbs tributacaoIbsCbs = null;
                    if (!arquivoRetornoProdutoServico.CstIbsCbs.IsNullOrEmpty()
                        && !arquivoRetornoProdutoServico.ClassificacaoFiscal.IsNullOrEmpty())
                    {
                        // The match requires the UF, CST, IBS and CBS rates (0 when not
                        // IPercentualTributado) and the classification code. Unlike the state
                        // match, CFOP is not compared.
                        tributacaoIbsCbs = listaTributacoesReformaTributaria.FirstOrDefault(x => x.Ativo
                            && x.UfsTributacao.Any(y => y.Uf.CodigoIbge == uf.CodigoIbge
                                && y.NaoContribuinte.SituacaoTributaria.Codigo == arquivoRetornoProdutoServico.CstIbsCbs.ToInt()
                                && (y.NaoContribuinte.To<IPercentualTributado>()?.AliquotaIbs ?? 0) == arquivoRetornoProdutoServico.PercentualIbs
                                && (y.NaoContribuinte.To<IPercentualTributado>()?.AliquotaCbs ?? 0) == arquivoRetornoProdutoServico.PercentualCbs
                                && y.NaoContribuinte.ClassificacaoTributariaIbsCbs.Codigo == arquivoRetornoProdutoServico.ClassificacaoFiscal.ToInt()));

                        if (tributacaoIbsCbs == null)
                        {

                            // Uses the same CFOP lookup and 5102 fallback as the state branch. A
                            // missing operation again makes operacaoFiscal.Id throw into the catch
                            // block.
                            var operacaoFiscal = _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(arquivoRetornoProdutoServico.Cfop.ToInt()));

                            if (operacaoFiscal.IsNull())
                                operacaoFiscal = _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(OperacaoFiscalCadastroInicial.Obter5102().Cfop.Codigo));

                            var cst = arquivoRetornoProdutoServico.CstIbsCbs.ToInt();

                            // The classification value object is resolved from the CST and
                            // classification code. The description carries the UF sigla, CST and
                            // classification so the created rows can be told apart.
                            tributacaoIbsCbs = FluentFactory<TributacaoIbsCbsFactory>.Init()
                                .SetarDescricao($"Adicionada automaticamente - {uf.Sigla} - CST {cst} - Clas. fiscal - {arquivoRetornoProdutoServico.ClassificacaoFiscal}")
                                .AdicionarUfTributacao(FluentFactory<UFTributacaoReformaTributariaFactory>.Init()
                                    .SetarUf(uf.CodigoIbge)
                                    .SetarPercentualParaNaoContribuinte(FluentFactory<PercentualReformaTributariaFactory>.Init()
                                        .SetarCodigoSituacaoTributaria(cst)
                                        .SetarClassificaoTributaria(new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(arquivoRetornoProdutoServico.CstIbsCbs.ToInt(), arquivoRetornoProdutoServico.ClassificacaoFiscal.ToInt()))
                                        .SetarAliquotaIbs(arquivoRetornoProdutoServico.PercentualIbs)
                                        .SetarAliquotaCbs(arquivoRetornoProdutoServico.PercentualCbs)
                                        .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                        .Criar()).Criar()).Criar();

                            _tributacaoIbsCbsRepositoryWrite.Add(tributacaoIbsCbs);

                            retornoInformacaoErroArquivo.Add(RetornoInformacaoErro.Criar()
                                .ComIsErro(false)
                                .ComInformacao($"Adicionado tributação IBS/CBS: {tributacaoIbsCbs.Descricao}").Build());

                            // Appended so later records with the same UF, CST, rates and
                            // classification reuse this record.
                            listaTributacoesReformaTributaria.Add(tributacaoIbsCbs);
                        }
                    }

                    // A separate ProdutoEmpresa write repository updates some fields, while NCM
                    // and the federal reference go through this repository's own AtualizarCampo.
                    // Each update parses the Id again with TryParseReferencia.
                    var repository = new RepositoryWrite<ProdutoEmpresa>();

                    // CEST and NCM are stored with only their digits kept, so formatted values
                    // such as "28.038.00" are saved as "2803800".
                    repository.AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                        produtoEmpresa => produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria,
                        arquivoRetornoProdutoServico.Cest.ApenasNumeros());

                    AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                        produtoEmpresa => produtoEmpresa.NcmNbs.Codigo,
                        arquivoRetornoProdutoServico.Ncm.ApenasNumeros());

                    // Points the product at the state taxation that was matched or just created.
                    // This value is never null here, because creation runs whenever no match was
                    // found.
                    repository.AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                        produtoEmpresa => produtoEmpresa.TributacaoEstadualReferencia,
                        tributacaoEstadual.Id);

                    AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                        produtoEmpresa => produtoEmpresa.TributacaoFederalReferencia,
                        tributacaoFederal.Id);

                    // The UF benefit code is copied exactly as received, without digit filtering.
                    repository.AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                        produtoEmpresa => produtoEmpresa.CodigoBeneficioFiscalUf,
                        arquivoRetornoProdutoServico.CodigoBeneficioFiscal);

                    // This repeats the condition that guarded the IBS/CBS branch, which guarantees
                    // tributacaoIbsCbs is non-null inside it.
                    if (!arquivoRetornoProdutoServico.CstIbsCbs.IsNullOrEmpty()
                        && !arquivoRetornoProdutoServico.ClassificacaoFiscal.IsNullOrEmpty())
                    {

                        repository.AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                            produtoEmpresa => produtoEmpresa.TributacaoIbsCbsReferencia,
                            tributacaoIbsCbs.Id);
                    }

                    // The presumed-credit code and percentage are written unconditionally, so
                    // empty values in the record overwrite what the product held before.
                    repository.AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                        produtoEmpresa => produtoEmpresa.CodigoBeneficioFiscalCreditoPresumido,
                        arquivoRetornoProdutoServico.CodigoBeneficioFiscalPresumido);

                    repository.AtualizarCampo(arquivoRetornoProdutoServico.Id.TryParseReferencia(),
                        produtoEmpresa => produtoEmpresa.PercentualCreditoPresumido,
                        arquivoRetornoProdutoServico.PercentualPresumido);
                }
                catch (Exception ex)
                {
                    // The error entry names the input record's Id and description along with the
                    // exception message. Entries already added for that record remain in the list.
                    retornoInformacaoErroArquivo.Add(RetornoInformacaoErro.Criar()
                            .ComIsErro(true)
                            .ComInformacao($"Erro ao importar Id: {arquivoRetornoProdutoServico.Id} - Descrição: {arquivoRetornoProdutoServico.Descricao}. Mensagem: {ex.Message}")
                            .Build());
                }
            }

            // The list mixes informational entries (IsErro false) and error entries (IsErro true)
            // in processing order.
            return retornoInformacaoErroArquivo;
        }
    }
}
