/*
 * Builds the SPED Fiscal block C for one company and period. The entry side turns authorized notes
 * into C100 documents and closes with a C990 line count. The exit side filters the period's
 * outgoing notes and passes them, with their operations, products and states, to the block C
 * business service. A separate path matches remittance observations to the purchase notes that
 * reference them and turns those purchase items into complementary C170 records numbered by a
 * shared counter. A C190 builder totals one note's items per CFOP, CST, IPI-in-base flag and ICMS
 * rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Expressions.AliquotasSer;
using MelriRa.Application.Main.Dto.Expressions.EmpresasSer;
using MelriRa.Application.Main.Dto.Expressions.ProdutosServicosSer;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Base.Enumeradores;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.BlocoC.Base.Enumeradores;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Main.RegistrosSpedFiscal.BlocoC.FilhosRegistros;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Main.RegistrosSpedFiscal.BlocoC.Registros;
using MelriRa.Infrastructure.Data.Core.Conections;
using MelriRa.Infrastructure.Data.Core.Main.Contexts;
using MelriRa.Infrastructure.Data.Core.Main.Queries;
using MelriRa.Infrastructure.Data.Core.Main.Repositories.Sql.Queries;
using MelriRa.Infrastructure.Data.Core.Repositories.Queries;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        #region Método de Criação Bloco C Entrada

        /// <summary>
        /// Builds the entry block from the notes listed in IdsNotasEntradaVendaProprio. Each note
        /// yields C100 documents through the block C business service, and the block's C990 total
        /// is derived from what was produced.
        /// </summary>
        private BlocoCEntrada CriarBlocoCEntrada(ParametrosArquivoSpedFiscal parametros)
        {
            var empresa = _empresaRepositorioQry.FindByIdComParametroNFIntegracao(parametros.IdEmpresa);
            var blocoC = new BlocoCEntrada();

            // Only authorized notes go on. Notes in any other situation are dropped before
            // operations are loaded, so they neither produce documents nor count in C990.
            var movimentos = _notasFiscaisFinder.PorIdentificador(parametros.IdsNotasEntradaVendaProprio, TipoDocumentoFiscalIdentificador.Id)
                .Where(c => c.Situacao == SituacaoDfe.Autorizado)
                .ToArray();

            // Loads the operations of every kept note in one query, with the complementary
            // parameter the skip test below reads. The loop then matches them in memory.
            var operacoesEmissaoPropria = _operacaoRepositorioQry.FuncFindAll(new OperacaoFilter { Id = movimentos.Select(x => x.IdOperacao).ToArray() }, _getOperacaoExpression.ComParametroOperacaoComplementar()).ToList();
            // This list is shared across iterations and keeps growing. Each C100 call receives
            // every note seen so far, including the current one.
            var notaSemRemessa = new List<NotaFiscal>();
            foreach (var item in movimentos)
            {
                // A fresh single-entry operation list is built per note, so each C100 call only
                // sees that note's operation.
                var operacoes = new List<Operacao>();
                // Expects every note's IdOperacao to be among the loaded operations. The skip test
                // reads properties of the result directly.
                var operacao = operacoesEmissaoPropria.FirstOrDefault(a => a.Id == item.IdOperacao);
                operacoes.Add(operacao);
                // The note is added before the skip test. A note skipped here still appears in the
                // list handed to later C100 calls.
                notaSemRemessa.Add(item);

                // caso a variavel EmitirDocFiscalSpedCasoRetornoForNaoConstTransito seja false o retorno nao será impresso
                if (!operacao.ParametroOperacaoComplementar.EmitirDocFiscalSpedCasoRetornoForNaoConstTransito && operacao.CaracteristicaRetorno != CaracteristicaRetorno.ConstaEmTransito && item.IdNotaFiscalReferente.HasValue)
                    continue;

                // Reached when the flag allows it, when the return is ConstaEmTransito, or when
                // the note references no other note.
                blocoC.DocumentosC100.AddRange(_documentoBlocoCBusiness.CriarDocumentosC100Entrada(parametros, empresa, item, operacoes, notaSemRemessa));
            }

            // Adds the C100, C190 and C170 lines plus one more. Example: 3 documents holding 5
            // C190 and 8 C170 records give 3 + 5 + 8 + 1 = 17.
            blocoC.RegistroC990.QtdLinhasC = blocoC.DocumentosC100.Count + blocoC.DocumentosC100.SelectMany(x => x.RegistroC190).Count() + blocoC.DocumentosC100.SelectMany(x => x.RegistroC170).Count() + 1;

            return blocoC;
        }

        /// <summary>
        /// Collects complementary C170 items for purchase notes tied to remittances. The steps are:
        /// remittance observations in the period, then records referencing their keys, then
        /// purchase items with those note numbers, then one C170 per qualifying item.
        /// </summary>
        private IEnumerable<RegistroC170Doc55> ObterItensDaNotaEnviada(ParametrosArquivoSpedFiscal parametros, EmpresaFilter empresaFilter, Func<NotaFiscal, bool> filtroDevolucao)
        {
            // Remittance observations of the company in the period whose CFOP is Remessa or
            // RemessaPropria and whose access key is neither null, "0" nor empty.
            var notasObservacoesFiscaisRemessas = _notaObservacaoFiscalCompraNfeRepositorioQry.FindBy(
                c => c.IdEmpresa == parametros.IdEmpresa &&
                     c.DataCadastro >= parametros.DataInicialMovimentacao &&
                     c.DataCadastro <= parametros.DataFinalMovimentacao &&
                     new[] { CfopExecaoEntradaRetorno.Remessa, CfopExecaoEntradaRetorno.RemessaPropria }.Contains(c.Cfop)
                     && c.CodigoChaveNFE != null && c.CodigoChaveNFE != "0" && c.CodigoChaveNFE != "");

            // Keeps only observations that have a lot operation and also either a return operation
            // or a supplier operation.
            notasObservacoesFiscaisRemessas = notasObservacoesFiscaisRemessas.Where(c => (c.IdOperacaoRetorno != null || c.IdOperacaoPessoaFornecedor != null) && c.IdOperacaoLote != null);

            // Takes the nine characters from index 25 of the 44-digit NF-e access key, the note
            // number field, and strips leading zeros. For example, "000012345" becomes "12345". A
            // key shorter than 34 characters makes Substring throw.
            var chavesProprias = notasObservacoesFiscaisRemessas.Select(x => x.CodigoChaveNFE.Substring(25, 9).TrimStart(new [] { '0' })).ToList();
            var chavesTerceiros = notasObservacoesFiscaisRemessas.Select(x => x.CodigoChaveNFE).ToList();

            // Finds records whose complementary key points at one of the remittance keys, that is,
            // notes that reference a remittance.
            var remessas = _notaObservacaoFiscalCompraNfeRepositorioQry.FindBy(c => chavesTerceiros.Contains(c.ChaveAcessoComplementar));

            // Keeps the company's referencing records as number, own key and referenced key.
            // GerarListaC170Doc55Complementar later matches purchase items against this list by
            // the referenced key.
            var relacoes = remessas
                .Where(s => s.IdEmpresa == parametros.IdEmpresa)
                .Select(x => new
                {
                    x.NumeroNF,
                    x.CodigoChaveNFE,
                    x.ChaveAcessoComplementar
                })
                .ToList();

            var relacoesChaves = relacoes.Select(x => x.ChaveAcessoComplementar);
            // Narrows the referencing records to those whose own key is itself referenced by
            // another record. relacoesChaves is a deferred query and is re-evaluated each time
            // remessas is enumerated.
            remessas = remessas.Where(x => relacoesChaves.Contains(x.CodigoChaveNFE));
            var numerosNotaRemessa = remessas.Select(x => x.NumeroNF).ToArray();

            // Purchase items of the company in the period whose note number is one of the
            // remittance numbers, limited to the listed DFe situations.
            NotaFiscalCompraItemFilter notaFiscalCompraItemFilter = new NotaFiscalCompraItemFilter {
                IdEmpresa = parametros.IdEmpresa,
                DataCompraInicial = parametros.DataInicialMovimentacao,
                DataCompraFinal = parametros.DataFinalMovimentacao,
                NumeroNFs = numerosNotaRemessa,
                Situacoes=new[]{ SituacaoDfe.EnviadoConsistir,SituacaoDfe.Autorizado,SituacaoDfe.EnviadoArquivoConsumidor,SituacaoDfe.EnviadoTef,SituacaoDfe.Transmitido},
            };

            var getNotaFiscalCompraExpression = _getNotaFiscalExpression.ComNotaFiscalCompraItensProdutoServico();
            var notaFiscalCompraItemNotaFiscal2 = _notaFiscalCompraItemRepositorioQry.Where(notaFiscalCompraItemFilter,getNotaFiscalCompraExpression);
            // Both names hold the same result, so the two loops below visit the same purchase
            // items.
            var notaFiscalCompraItemNotaFiscal = notaFiscalCompraItemNotaFiscal2;
            
            notaFiscalCompraItemFilter.Dispose();

            var listaChaveNotaCompra = new List<string>();
            listaChaveNotaCompra.AddRange(notaFiscalCompraItemNotaFiscal.Select(c => c.CodigoChaveNFe));
            listaChaveNotaCompra.AddRange(notaFiscalCompraItemNotaFiscal2.Select(c => c.CodigoChaveNfSat));
            // Gathers the NF-e and SAT keys of the loaded items, dropping blank and "0" values. An
            // item whose key is in this list is skipped when C170 records are generated.
            var listaChaveNota = listaChaveNotaCompra.Where(c => !String.IsNullOrWhiteSpace(c) && c != "0").ToList();
            
            // Distinct lot operation ids of the remittances, as strings. Records without a lot
            // operation are left out.
            var parametroOperacaoLoteCodigos = remessas.Select(x => x.IdOperacaoLote).Where(y => y.HasValue).Distinct();

            var parametroOperacaoLoteCodigosSelecionados = parametroOperacaoLoteCodigos.Select(x => x.ToString()).ToList();

            var listaTodosCodigosProdutos = notaFiscalCompraItemNotaFiscal.SelectMany(x => x.ProdutoServicoEmpresaItems.Select(z => z.Id)).ToList();
            var listaTodosCodigosProdutos2 = notaFiscalCompraItemNotaFiscal2.SelectMany(x => x.ProdutoServicoEmpresaItems.Select(z => z.Id)).ToList();
            var listaTodosCodigosProdutosTotal = new List<ObjectId>();
            listaTodosCodigosProdutosTotal.AddRange(listaTodosCodigosProdutos);
            listaTodosCodigosProdutosTotal.AddRange(listaTodosCodigosProdutos2);
            // All products referenced by the items are fetched in one query with the full
            // expression. Each item later picks its own products from this set.
            var todosProdutos = _produtoServicoEmpresaRepositorioQry.FindByIds(parametros.IdEmpresa, listaTodosCodigosProdutosTotal.ToArray(),_getProdutoServicoEmpresaExpressaion.Completo());
            
            var listaFinal = new List<RegistroC170Doc55>();
            // Item numbering starts at 1. The counter is passed by ref, so numbering runs on
            // across both loops and every item rather than restarting per loop.
            var contador = 1;
            foreach (NotaFiscalCompraItem item in notaFiscalCompraItemNotaFiscal)
            {
                this.GerarListaC170Doc55Complementar(
                    parametros, 
                    item, 
                    notasObservacoesFiscaisRemessas,
                    relacoes,
                    todosProdutos, 
                    listaFinal, 
                    listaChaveNota,
                    chavesProprias,
                    chavesTerceiros, 
                    ref contador, 
                    filtroDevolucao, 
                    parametroOperacaoLoteCodigosSelecionados);
            }

            foreach (NotaFiscalCompraItem item in notaFiscalCompraItemNotaFiscal2)
            {
                this.GerarListaC170Doc55Complementar(
                    parametros,
                    item,
                    notasObservacoesFiscaisRemessas,
                    relacoes,
                    todosProdutos,
                    listaFinal,
                    listaChaveNota,
                    chavesProprias,
                    chavesTerceiros,
                    ref contador,
                    filtroDevolucao,
                    parametroOperacaoLoteCodigosSelecionados);
            }

            return listaFinal;
        }

        /// <summary>
        /// Adds at most one C170 to listaFinal for a purchase item. It returns without adding when
        /// the early-collection option is off or the item fails any key test.
        /// </summary>
        private void GerarListaC170Doc55Complementar(ParametrosArquivoSpedFiscal parametros, NotaFiscalCompraItem item, IEnumerable<NotaObservacaoFiscalCompraNfe> notasObservacoesFiscaisRemessas, IEnumerable<dynamic> relacoes, IEnumerable<ProdutoServicoEmpresa> todosProdutos, List<RegistroC170Doc55> listaFinal, List<string> listaChaveNota, List<string> chavesProprias, List<string> chavesTerceiros, ref int contador, Func<NotaFiscal, bool> filtroDevolucao, List<string> parametroOperacaoLoteCodigosSelecionados)
        {
            // Only runs when GerarArquivoColetaAntecipada is Sim. Otherwise no complementary items
            // are produced at all.
            if(!(parametros.GerarArquivoColetaAntecipada.Equals(SimNao.Sim)))
                return;

            var chaveNfItem = item.CodigoChaveNFe;
            // relacoes holds anonymous objects typed as dynamic, so this comparison and the
            // NumeroNF read below are resolved at runtime.
            var notaFiscalReferenciado = relacoes.FirstOrDefault(c => c.ChaveAcessoComplementar == chaveNfItem);

            // An item whose key no referencing record points at has no remittance to tie to and is
            // skipped.
            if (notaFiscalReferenciado == null)
                return;
            if (chaveNfItem == null)
                return;
            if (chaveNfItem == "0")
                return;

            // Keys already in listaChaveNota are skipped, which keeps such an item from being
            // added here.
            if (listaChaveNota.Contains(chaveNfItem))
            {
                return;
            }

            // The item's products are picked from the preloaded set by distinct id.
            var idProdutoCompras = item.ProdutoItems.Select(c => c.Id).Distinct();
            var produtoCompras = todosProdutos.Where(c => idProdutoCompras.Contains(c.Id));

            var numeroNfRemessa = notaFiscalReferenciado.NumeroNF;
            // Finds the remittance observation whose number matches the referencing record and
            // takes its CFOP. A matching observation must exist, because Cfop is read straight
            // from the FirstOrDefault result.
            var cfopNotaFiscal = notasObservacoesFiscaisRemessas.FirstOrDefault(c => c.NumeroNF.ToString() == numeroNfRemessa).Cfop;

            var argumentosC170Doc55Complementar = new ArgumentosC170Doc55Complementar
            {
                ItemCompraNfCompraItem = item,
                Parametros = parametros,
                NotaFiscalFilterEmp = _nfFinder,
                NfRelacaoGeral = relacoes,
                TodosProdutos = produtoCompras,
                NfsObsRemessa = notasObservacoesFiscaisRemessas,
                CfopNf = cfopNotaFiscal
            };

            // The business service turns the item, its products, the remittance data and the CFOP
            // into the C170 record.
            var itemC170 = _documentosBlocoCBusiness.CriarRegistroC170Doc55Complementar(argumentosC170Doc55Complementar);

            // Assigns the current number, then advances it. After item 999 the counter becomes
            // 1000, is reset to 0, and the next item is numbered 0.
            itemC170.NumItem = contador++;

            if (contador > 999)
                contador = 0;
            listaFinal.Add(itemC170);
        }

        #endregion

        #region Método de Criação Bloco C Saída

        /// <summary>
        /// Builds the exit block from the company's outgoing notes in the period. It filters them
        /// by cancellation, ERP integration and delivery date, then delegates document creation to
        /// the block C business service.
        /// </summary>
        private BlocoCSaida CriarBlocoCSaida(ParametrosArquivoSpedFiscal parametros, Empresa empresa)
        {
            var blocoC = new BlocoCSaida();

            // Keeps notes that are not cancelled or were cancelled by this company. When
            // cancellation motives are given, cancelled notes must also have a listed
            // TipoOperacao.
            var movimentos = ObterNotasFiscaisSaida(parametros.IdEmpresa, parametros.DataInicialMovimentacao, parametros.DataFinalMovimentacao)
                .Where(c => (c.MotivoCancelamentoInutilizacao == null || c.MotivoCancelamentoInutilizacao.IdPessoaEmpresaEnviouCancelamentoInutilizacao == parametros.IdEmpresa))
                .Where(c => parametros.MotivosCancelamentoInutilizado == null ||
                            c.MotivoCancelamentoInutilizacao == null ||
                            parametros.MotivosCancelamentoInutilizado.Contains(c.MotivoCancelamentoInutilizacao.TipoOperacao))
                .ToArray();

            // With ERP integration on, only notes not yet integrated remain. Otherwise, if the
            // parameter date is set, only notes integrated before that date remain.
            if (empresa.ParametroNfIntegracao.IntegrarComErp == SimNao.Sim)
                movimentos = movimentos.Where(c => !c.DataIntegracaoErp.HasValue).ToArray();

            else if (parametros.IntegrarMovimentosComParametroRealFiltroExportacaoC100C170C190C195.HasValue)
                movimentos = movimentos.Where(c => c.DataIntegracaoErp.HasValue && c.DataIntegracaoErp < parametros.IntegrarMovimentosComParametroRealFiltroExportacaoC100C170C190C195).ToArray();

            // Notes listed in IdNotaSaidaAdquirente are appended after the ERP filters, so those
            // filters do not apply to them.
            var rs = _notasFiscaisFinder.PorIdentificador(parametros.IdNotaSaidaAdquirente, TipoDocumentoFiscalIdentificador.Id);
            if (rs != null)
                movimentos = movimentos == null ? rs.ToArray() : movimentos.Concat(rs).ToArray();

            // When exporting by expected delivery, every note, appended ones included, must have a
            // delivery date inside the period and not yet be exported under that rule.
            if (parametros.ExportarNFsSaidaDataPrevisaoEntrega.GetValueOrDefault(false) == true)
                movimentos = movimentos.Where(c => c.DataPrevistaEntrega.HasValue && c.DataPrevistaEntrega >= parametros.DataInicialMovimentacao && c.DataPrevistaEntrega <= parametros.DataFinalMovimentacao && !c.ExportadaNfPrevistaEntrega).ToArray();

            // Operations for all remaining notes are loaded in one query and passed along for
            // matching.
            var operacoes = _operacaoRepositorioQry.FuncFindAll(new OperacaoFilter { Id = movimentos.Select(x => x.IdOperacao).ToArray() }, _getOperacaoExpression.ComParametroOperacaoComplementar()).ToList();

            var produtosServEmp = ProdutosServEmp(parametros.IdEmpresa);

            MunicipioModel municipio = null;

            // The municipality is optional. When it is absent, a null UF is passed to document
            // creation.
            if (parametros.SelecaoDoMunicipio != null)
                municipio = _municipioRepositorioQry.ObterMunicipioModel((int)parametros.SelecaoDoMunicipio);

            var estadoEmitenteNota = _notasSaidaBusiness.EstadoEmitenteNotas(movimentos.ToList());

            // Replaces the empty block created above with the one the business service builds from
            // the filtered notes.
            blocoC = _documentoBlocoCBusiness.CriarDocumentosC100Saida(parametros, empresa, movimentos, estadoEmitenteNota, municipio?.UfMunicipio, operacoes, produtosServEmp);

            blocoC.IdProcessamento(parametros.IdProcessamento);

            return blocoC;
        }

        /// <summary>
        /// Produces one C190 per distinct combination of CFOP, CST, IPI-in-base flag and ICMS rate
        /// among the note's items. When emissaoPropria is true, or no CST/CSOSN is excluded, the
        /// totals come from the item fields.
        /// </summary>
        private RegistroC190[] CriarRegistroC190(ParametrosArquivoSpedFiscal parametros, NotaFiscal nf, bool emissaoPropria)
        {
            // With no exclusion or own issue, the ICMS base adds the IPI base where present and
            // the flag is set. For example, bases 100 (IPI base 10) and 50 (no IPI) give 160.
            // Otherwise only ICMS entries whose CST is not excluded count, through their taxed or
            // substitution interfaces. ST totals add retained ST, or SN 500 ST when CST filtering
            // is active. Freight, other expenses and discount become 0 when
            // ZerarValoresIcmsEntradas is set.
            var totalC190 = nf.ItensNotaFiscal.GroupBy(
                n => new Tuple<int, int, bool, decimal>(n.Operacao.ParametroOperacao.Cfop, TributacaoArquivoFiscal.CodigoCst(n.Tributacao), n.Operacao.ParametroOperacao.DestacarIpiBaseIcms, n.Aliquotas[AliquotaTipo.Icms].Aliquota),
                (chave, group) =>
                   new
                   {
                       Cfop = chave.Item1,
                       Cst = chave.Item2,
                       DestacarIpiBaseIcms = chave.Item3,
                       AliquotaIcms = chave.Item4,
                       ValorTotalProd = group.Sum(x => x.ValorTotalLiquido),
                       BaseIcms = !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                            ? group.Sum(x => x.BaseCalculoIcms + (x.BaseCalculoIpi != null && x.Operacao.ParametroOperacao.DestacarIpiBaseIcms ? x.BaseCalculoIpi.Value : 0))
                            : group.Select(x => x.Aliquotas[AliquotaTipo.Icms])
                                .Where(y => !HelperBool.In(TributacaoArquivoFiscal.CodigoCstIcms(y), parametros.CstCsosnNaoEscriturarIcms.ToArray()))
                                .OfType<IPercentualTributado>().Sum(x => x.BaseCalculo),
                       ValorIcms = !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                            ? group.Sum(x => x.ValorIcms)
                            : group.Select(x => x.Aliquotas[AliquotaTipo.Icms])
                                .Where(y => !HelperBool.In(TributacaoArquivoFiscal.CodigoCstIcms(y), parametros.CstCsosnNaoEscriturarIcms.ToArray()))
                                .OfType<IPercentualTributado>().Sum(x => x.Valor),
                       ValorBcIcmsSt = !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                            ? group.Sum(x => x.BaseCalculoIcmsSt) + group.Sum(x => x.BaseCalculoIcmsStRetido)
                            : group.Select(x => x.Aliquotas[AliquotaTipo.Icms])
                                .Where(y => !HelperBool.In(TributacaoArquivoFiscal.CodigoCstIcms(y), parametros.CstCsosnNaoEscriturarIcms.ToArray()))
                                .OfType<IPercentualSubstituicaoTributaria>().Sum(x => x.BaseCalculo)
                                    + group.Select(x => x.Aliquotas[AliquotaTipo.Icms])
                                .Where(y => !HelperBool.In(TributacaoArquivoFiscal.CodigoCstIcms(y), parametros.CstCsosnNaoEscriturarIcms.ToArray()))
                                .OfType<IGrupoIcmsSn500>().Sum(x => x.BaseCalculoIcmsSt),
                       ValorTotalIcmsST = !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                            ? group.Sum(x => x.ValorIcmsSt) + group.Sum(x => x.ValorIcmsStRetido)
                            : group.Select(x => x.Aliquotas[AliquotaTipo.Icms])
                                .Where(y => !HelperBool.In(TributacaoArquivoFiscal.CodigoCstIcms(y), parametros.CstCsosnNaoEscriturarIcms.ToArray()))
                                .OfType<IPercentualSubstituicaoTributaria>().Sum(d => d.Valor)
                                    + group.Select(x => x.Aliquotas[AliquotaTipo.Icms])
                                .Where(y => !HelperBool.In(TributacaoArquivoFiscal.CodigoCstIcms(y), parametros.CstCsosnNaoEscriturarIcms.ToArray()))
                                .OfType<IGrupoIcmsSn500>().Sum(x => x.ValorIcmsSt),
                       ValorReducaoBcIcms = group.Sum(x => x.Aliquotas[AliquotaTipo.Icms].Percentual),
                       ValorIpi = group.Sum(x => x.ValorIpi),
                       Frete = !parametros.ZerarValoresIcmsEntradas ? group.Sum(x => x.ValorFrete) : 0,
                       OutrasDespesasAcessorias = !parametros.ZerarValoresIcmsEntradas ? group.Sum(x => x.ValorOutrasDespesasAcessorias) : 0,
                       Desconto = !parametros.ZerarValoresIcmsEntradas ? group.Sum(x => x.ValorDesconto) : 0
                   }).ToArray();

            // Copies each group's key and totals into a RegistroC190, one record per group, in
            // grouping order.
            return totalC190.Select(
                    c => new RegistroC190
                    {
                        CfopMovimento = c.Cfop,
                        Aliquota = c.AliquotaIcms,
                        Cst = c.Cst,
                        DestacarIpiBaseIcms = c.DestacarIpiBaseIcms,
                        ValorTotalBc = c.BaseIcms,
                        ValorTotalIcms = c.ValorIcms,
                        ValorTotalProd = c.ValorTotalProd,
                        ValorTotalBcIcmsSt = c.ValorBcIcmsSt,
                        ValorIcmsSt = c.ValorTotalIcmsST,
                        ValorReducaoBcIcms = c.ValorReducaoBcIcms,
                        ValorIpi = c.ValorIpi,
                        Frete = c.Frete,
                        OutrasDespesasAcessorias = c.OutrasDespesasAcessorias,
                        Desconto = c.Desconto
                    })
                .ToArray();
        }
        #endregion
    }
}
