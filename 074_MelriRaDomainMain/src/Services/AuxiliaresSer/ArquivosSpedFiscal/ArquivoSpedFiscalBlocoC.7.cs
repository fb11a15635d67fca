/*
 * Builds SPED Fiscal block C records from fiscal notes: per-note C195 observation records with
 * C197 adjustment children, and daily C300 summaries of manual notes with C310 and C320/C321
 * children. Each method creates a record through its parent's factory method, fills its fields,
 * and attaches it with the matching Adicionar call once the fields and children are in place. The
 * methods also write outside this part of the class: Bloco0 helpers for 0460 and 0200 records, the
 * shared ArquivoSpedFiscalBloco0.ContadorObservacaoIcmsSt value, and the credit and debit totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        /// <summary>
        /// Cria o registro de informações complementares com os valores substituição tributária
        /// </summary>
        private static void CriarRegistroC195(NotaFiscal notaFiscal, IRegistroC100 registroC100,
            ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // A null note produces no record.
            if (HelperObject.IsNull(notaFiscal)) return;

            // The ST observation is skipped for own-emission documents and for third-party
            // documents under the Material modality. Otherwise it is still needed only when the
            // note's ST base is positive.
            var indEmit = registroC100.IND_EMIT == EmitenteDoDocumentoFiscal.Emissao_Terceiros &&
                          parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Material;
            var inEmit = registroC100.IND_EMIT == EmitenteDoDocumentoFiscal.Emissao_Propria;

            if (!indEmit && !inEmit && notaFiscal.TotalBaseCalculoSubstituicaoTributaria > 0)
            {
                var registroC195 = registroC100.CriarRegistroC195();
                // COD_OBS takes the shared observation counter kept by the Bloco0 part, so every
                // ST observation refers to the same code.
                registroC195.COD_OBS = ArquivoSpedFiscalBloco0.ContadorObservacaoIcmsSt;
                // The C2 format uses the current thread culture, so the currency symbol and
                // separators in the text follow the machine's culture settings.
                registroC195.TXT_COMPL = string.Format("Base de cálculo do ICMS-ST: {0:C2}, Valor do ICMS-ST: {1:C2}",
                    notaFiscal.TotalBaseCalculoSubstituicaoTributaria, notaFiscal.TotalSubstituicaoTributaria);
                registroC100.AdicionarRegistroC195(registroC195);
            }
        }

        private static void CriarRegistroC195AjusteEInformacao(NotaFiscal notaFiscal, IRegistroC100 registroC100,
            ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            if (HelperObject.IsNull(notaFiscal)) return;
            // Nothing is produced unless the note's GerarRegistroAjusteEInformacaoValores flag is
            // set.
            if (!notaFiscal.GerarRegistroAjusteEInformacaoValores) return;

            // Bloco0 creates the 0460 observation record from the note, and its integer value
            // becomes this C195's COD_OBS.
            var registro0460 = ArquivoSpedFiscalBloco0.CriarRegistro0460(notaFiscal, spedFiscal);
            var registroC195 = registroC100.CriarRegistroC195();
            registroC195.COD_OBS = registro0460.ToInt();
            registroC195.TXT_COMPL = notaFiscal.Observacao;

            // The query is deferred. It selects the Ids of QXg0rHB6eH entries that are
            // ProdutoEmpresa and are referenced by a product item of this note, and it runs only
            // when GetIn enumerates it.
            var listaIdProdutos = QXg0rHB6eH
                .Where(x => notaFiscal.Itens.OfType<IItemDocumentoFiscalProduto>().Any(y => y.ProdutoServico == x.Id))
                .OfType<ProdutoEmpresa>()
                .Select(x => x.Id);

            // Adjustment entries are fetched in one GetIn call for all of the note's products, so
            // the item loop below only searches this list in memory.
            var listaAjustesECodigos = vTMTzBZhjL.GetIn(x => x.Id, listaIdProdutos);

            foreach (var item in notaFiscal.Itens.OfType<IItemDocumentoFiscalProduto>())
            {
                var produtoServicoEmpresa = QXg0rHB6eH.FirstOrDefault(x => x.Id == item.ProdutoServico);
                var produtoEmpresa = produtoServicoEmpresa.To<ProdutoEmpresa>();
                // When the product lookup or the conversion yields null, the null-conditional
                // result is null, and null == false is false, so the item is skipped. Items
                // without an adjustment reference are skipped too.
                if (produtoEmpresa?.AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia.IsDefaultOrEmpty() == false)
                { 
                    var ajusteEInformacaoValorProveniente = listaAjustesECodigos.FirstOrDefault(x => x.Id == produtoEmpresa.AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia);
                    if (!ajusteEInformacaoValorProveniente.IsNull())
                    {
                        // The cost centre comes from the last history entry of the first
                        // installment. Any missing link in that chain gives null.
                        var centroCusto = notaFiscal.PagamentoRecebimento?.Parcelas?.FirstOrDefault()?.Historico?.LastOrDefault()?.CentroCusto;
                        // The item's 0200 product record is registered before C197 refers to it
                        // through COD_ITEM.
                        ArquivoSpedFiscalBloco0.CriarRegistro0200Movimentacao(item, parametros, spedFiscal, centroCusto);
                        
                        var registroC197 = registroC195.CriarRegistroC197();
                        registroC197.COD_AJ = ajusteEInformacaoValorProveniente.Codigo;
                        registroC197.DESCR_COMPL_AJ = ajusteEInformacaoValorProveniente.Descricao;
                        registroC197.COD_ITEM = produtoServicoEmpresa.ProdutoServico.CodigoInterno;
                        // The blocks run in this order, so if more than one applies, a later block
                        // overwrites an earlier one. The SN500 block sets no rate, so ALIQ_ICMS
                        // keeps whatever was set before it.
                        item.Percentual.ToDo<IPercentualTributado>(x =>
                        {
                            registroC197.VL_BC_ICMS = x.BaseCalculo;
                            registroC197.ALIQ_ICMS = x.Aliquota;
                            registroC197.VL_ICMS = x.Valor;
                        });
                        item.Percentual.ToDo<IPercentualSubstituicaoTributaria>(x =>
                        {
                            registroC197.VL_BC_ICMS = x.BaseCalculoSubstituicaoTributaria;
                            registroC197.ALIQ_ICMS = x.AliquotaSubstituicaoTributaria;
                            registroC197.VL_ICMS = x.ValorSubstituicaoTributaria;
                        });
                        item.Percentual.ToDo<IGrupoIcmsSn500>(x =>
                        {
                            registroC197.VL_BC_ICMS = x.BaseCalculoStRetido;
                            registroC197.VL_ICMS = x.ValorStRetido;
                        });
                        registroC197.VL_OUTROS = 0;

                        // One character taken from the adjustment code decides the totals. With 0,
                        // 1 or 2 the C197 ICMS is added to the credits, with 3, 4 or 5 to the
                        // debits, and any other character adds to neither.
                        if (ajusteEInformacaoValorProveniente.Codigo.CopiarTexto(3, 1, true).In(new []{"0","1","2"}))
                            TotalizarAjustesCreditos(registroC197.VL_ICMS);

                        if (ajusteEInformacaoValorProveniente.Codigo.CopiarTexto(3, 1, true).In(new []{"3","4","5"}))
                            TotalizarAjustesDebitos(registroC197.VL_ICMS);

                        registroC195.AdicionarRegistroC197(registroC197);
                    }
                }
            }

            // The C195 is attached even when no item produced a C197.
            registroC100.AdicionarRegistroC195(registroC195);
        }

        /// <summary>
        /// Cria o registro C300.
        /// </summary>
        private static void CriarRegistrosC300(ParametrosArquivoSpedFiscal parametros,
            IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, IEnumerable<Movimentacao> movimentacoes)
        {
            var listaNfce = HelperIEnumerable.ToListEmptyWhenNull(movimentacoes.OfType<NotaFiscalManual>());
            // Nothing is written when the profile is Nenhum or there are no manual notes.
            if (parametros.PerfilSpedFiscal == PerfilSpedFiscal.Nenhum ||
                !listaNfce.Any()) return;

            // Tuple keys compare by value, so one group forms per series and document date. Numero
            // must convert to Int64, or the aggregation throws. For example, numbers 101, 102 and
            // 105 on one day give an initial number of 101 and a final number of 105. The sums
            // include notes of every status, cancelled ones among them.
            var agrupamentos = listaNfce.GroupBy(x => Tuple.Create(x.Serie, x.DataDocumento))
                .Select(x => new
                {
                    Serie = x.Key.Item1, 
                    NumDocInicial = x.Min(y => Convert.ToInt64(y.Numero)), 
                    NumDocFinal = x.Max(y => Convert.ToInt64(y.Numero)), 
                    DataDocumento = x.Key.Item2, 
                    VlDocumento = x.Sum(y => y.TotalLiquido),
                    VlPis = x.Sum(y => y.TotalPis),
                    VlCofins = x.Sum(y => y.TotalCofins)
                });
            // ToList makes the grouping run once, before the records are built.
            foreach (var arquivoDefault in agrupamentos.ToList())
            {
                var registroC300 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC300();
                registroC300.COD_MOD = "02";
                registroC300.SER = arquivoDefault.Serie;
                registroC300.SUB = string.Empty;
                registroC300.NUM_DOC_INI = arquivoDefault.NumDocInicial;
                registroC300.NUM_DOC_FIN = arquivoDefault.NumDocFinal;
                registroC300.DT_DOC = arquivoDefault.DataDocumento;
                registroC300.VL_DOC = arquivoDefault.VlDocumento;
                registroC300.VL_PIS = arquivoDefault.VlPis;
                registroC300.VL_COFINS = arquivoDefault.VlCofins;
                // The children get the full note list and filter it again by this record's SER and
                // DT_DOC.
                CriarRegistroC310(registroC300, listaNfce);

                CriarRegistroC320(registroC300, listaNfce, parametros, spedFiscal);

                spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC300(registroC300);
            }
        }

        /// <summary>
        /// Criar Registro C310. (Documentos cancelados).
        /// </summary>
        private static void CriarRegistroC310(IRegistroC300 registroC300, IEnumerable<NotaFiscalManual> listaNfce)
        {
            // Each cancelled note of the same series and date becomes one C310 carrying its
            // number.
            var notasCanceladas = listaNfce.Where(x => x.Status == DocumentoFiscalStatusNfe.Cancelada &&
                                                       x.Serie == registroC300.SER &&
                                                       x.DataDocumento == registroC300.DT_DOC).ToList();
            foreach (var arquivoDefault in notasCanceladas)
            {
                var registroC310 = registroC300.CriarRegistroC310();
                registroC310.NUM_DOC_CANC = arquivoDefault.Numero;
                registroC300.AdicionarRegistroC310(registroC310);
            }
        }

        /// <summary>
        /// Criar Registro C320.
        /// </summary>
        private static void CriarRegistroC320(IRegistroC300 registroC300, IEnumerable<NotaFiscalManual> listaNotasManuais, ParametrosArquivoSpedFiscal parametros, 
            IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // Only authorized notes of the same series and date feed C320. If there are none, no
            // C320 is written.
            var notasAutorizadas = listaNotasManuais.Where(x => x.Status == DocumentoFiscalStatusNfe.Autorizada &&
                                                                x.Serie == registroC300.SER &&
                                                                x.DataDocumento == registroC300.DT_DOC);
            var listaNotasManuaisValidas = HelperIEnumerable.ToListEmptyWhenNull(notasAutorizadas);
            if (!listaNotasManuaisValidas.Any()) return;

            var itensNotas = listaNotasManuaisValidas.SelectMany(x => x.Itens);
            var listaItensNotasManuaisValidas = HelperIEnumerable.ToListEmptyWhenNull(itensNotas);
            // Each item registers its 0200 record with no cost centre.
            listaItensNotasManuaisValidas.ForEach(x => ArquivoSpedFiscalBloco0.CriarRegistro0200Movimentacao(x, parametros, spedFiscal, null));
            // One C320 is created per distinct CST, CFOP and rate. The base, ICMS and reduction
            // sums count only items whose Percentual is IPercentualTributado, so other items add
            // zero to them.
            var combinacoes = listaItensNotasManuaisValidas.GroupBy(x => Tuple.Create(x.CodigoCst, x.Cfop, x.Percentual.Aliquota),
                (chave, itens) => new
                {
                    Cst = chave.Item1,
                    CodigoCfop = chave.Item2,
                    Aliquota = chave.Item3,
                    VlOpr = itens.Sum(y => y.ValorTotal),
                    VlBcIcms = itens.Select(y => y.Percentual).OfType<IPercentualTributado>().Sum(y => y.BaseCalculo),
                    VlIcms = itens.Select(y => y.Percentual).OfType<IPercentualTributado>().Sum(y => y.Valor),
                    VlRedBc = itens.Select(y => y.Percentual).OfType<IPercentualTributado>().Sum(y => y.ValorReducaoBaseCalculo)
                });
            foreach (var combinacao in combinacoes)
            {
                var registroC320 = registroC300.CriarRegistroC320();
                registroC320.CST_ICMS = combinacao.Cst;
                registroC320.CFOP = combinacao.CodigoCfop;
                registroC320.ALIQ_ICMS = combinacao.Aliquota;
                registroC320.VL_OPR = combinacao.VlOpr;
                registroC320.VL_BC_ICMS = combinacao.VlBcIcms;
                registroC320.VL_ICMS = combinacao.VlIcms;
                // The combination's ICMS is added to the debit totals for every CFOP except 5605.
                if (registroC320.CFOP != 5605 || registroC320.CFOP ==  1605)
                    TotalizarDebitos(combinacao.VlIcms);
                registroC320.VL_RED_BC = combinacao.VlRedBc;

                // C321 detail rows are produced only for the Completo profile.
                if (parametros.PerfilSpedFiscal == PerfilSpedFiscal.Completo)
                {
                    // Product items are chosen here by rate alone, not by CST or CFOP. Every C320
                    // with the same rate therefore receives the same C321 rows.
                    var itensAliquota = listaItensNotasManuaisValidas.OfType<IItemDocumentoFiscalProduto>()
                        .Where(x => x.Percentual.Aliquota == combinacao.Aliquota);

                    // Items are merged by product id text and unit. For example, two lines of the
                    // same product in "UN" with quantities 2 and 3 give one C321 with QTD 5.
                    var itensProduto = itensAliquota
                        .GroupBy(x => Tuple.Create(x.ProdutoServico.ToStringOrEmpty(), x.Unidade),
                            (chave, itens) => new
                            {
                                IdProdutoEServico = chave.Item1,
                                Qtd = itens.Sum(y => y.Quantidade),
                                UnidadeMedida = chave.Item2,
                                VlItem = itens.Sum(y => y.ValorTotal),
                                VlDesc = itens.Sum(y => y.Desconto),
                                VlBcIcms = itens.Select(y => y.Percentual).OfType<IPercentualTributado>().Sum(y => y.BaseCalculo),
                                VlIcms = itens.Select(y => y.Percentual).OfType<IPercentualTributado>().Sum(y => y.Valor),
                                VlPis = itens.Sum(y => y.ValorPis),
                                VlCofins = itens.Sum(y => y.ValorCofins)
                            });
                    foreach (var item in itensProduto)
                    {
                        var registroC321 = registroC320.CriarRegistroC321();
                        // COD_ITEM here is the product id as text, while C197 uses the product's
                        // CodigoInterno.
                        registroC321.COD_ITEM = item.IdProdutoEServico.ToStringOrEmpty();
                        registroC321.QTD = item.Qtd;
                        registroC321.UNID = item.UnidadeMedida;
                        registroC321.VL_ITEM = item.VlItem;
                        registroC321.VL_DESC = item.VlDesc;
                        registroC321.VL_BC_ICMS = item.VlBcIcms;
                        registroC321.VL_ICMS = item.VlIcms;
                        registroC321.VL_PIS = item.VlPis;
                        registroC321.VL_COFINS = item.VlCofins;
                        registroC320.AdicionarRegistroC321(registroC321);
                    }
                }

                // The C320 is attached only after its C321 children are filled.
                registroC300.AdicionarRegistroC320(registroC320);
            }
        }
    }
}
