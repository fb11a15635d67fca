/*
 * Builds SPED Fiscal block C child records beneath an existing C100 for one movement.
 * CriarRegistroBlocoC walks a fiscal note's items. For each item it fills one C170 with codes,
 * quantity, account code and ICMS, IPI or ISS values chosen by the parameters, optionally attaches
 * C177, C188 and item information, and registers the item's 0200 and the movement's 0400 in block
 * 0. RegistroC100Parcelas turns installments into a C140 with one C141 per installment, and
 * CriarRegistroC160 fills transport data. Each method first checks the movement type, model or
 * profile and returns without writing when it does not match.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        /// <summary>
        /// Adds one C170 per qualifying item to registroC100. Items are added only at the end of
        /// each loop pass, so any early continue leaves that item out of the C100.
        /// </summary>
        private static void CriarRegistroBlocoC(Movimentacao movimentacao, IRegistroC100 registroC100, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var notaFiscalFixoMovimentacao = movimentacao as NotaFiscal;

            // Nothing is written when the movement is not a NotaFiscal, has no items, or the
            // profile is C.
            if (HelperObject.IsNull(notaFiscalFixoMovimentacao) || !notaFiscalFixoMovimentacao.Itens.Any() || parametros.PerfilSpedFiscal == PerfilSpedFiscal.C) return;

            // Consumer electronic notes get no C170 when the parameters limit output to C100.
            if (notaFiscalFixoMovimentacao is NotaFiscalConsumidorEletronica && parametros.RegistroC100eC170 == RegistroC100eC170.C100) return;

            // True only for third-party documents in substitute modality; the product callback
            // below uses it to skip tax fields for items with an ST base.
            var substituto = registroC100.IND_EMIT == EmitenteDoDocumentoFiscal.Terceiro && parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.SubstitutoTributario;

            // Decides below whether VL_ITEM is the gross total alone or the gross total plus IPI
            // and ST.
            var emissaoPropria = (registroC100.IND_EMIT == EmitenteDoDocumentoFiscal.Proprio);

            // OfType drops any item that does not implement IItemDocumentoFiscal.
            foreach (var item in notaFiscalFixoMovimentacao.Itens.OfType<IItemDocumentoFiscal>())
            {
                var registroC170 = registroC100.CriarRegistroC170();
                var movimentoEstoque = item.OperacaoFiscal.MovimentaEstoque ? MovimentoEstoque.Sim : MovimentoEstoque.Nao;

                // The record is created before this check; when the check fails it is discarded
                // and the item also gets no block 0 registration.
                if (!VerificarCFOPContidoNaoDeveLancarVenda(registroC100, registroC170, parametros)) continue;

                registroC170.NUM_ITEM = item.Numero;
                registroC170.COD_ITEM = item.ProdutoServico.CodigoInterno;
                registroC170.DESCR_COMPL = item.ProdutoServico.Descricao;
                registroC170.UNID = item.ProdutoServico.UnidadeMedida.Sigla;
                registroC170.QTD = item.Quantidade;
                registroC170.VL_DESC = item.TotalDesconto;

                // Outgoing movements use the sales account code and others use the entry account
                // code. When the item's own code is empty, the code comes from the first
                // QXg0rHB6eH entry with the same product code, or becomes empty if that entry is
                // not a ProdutoEmpresa with a product. If no entry matches, COD_CTA is left as
                // CriarRegistroC170 created it.
                if (notaFiscalFixoMovimentacao.Is<IMovimentacaoSaida>())
                {
                    if (item.ProdutoServico.CodigoContabil.IsNullOrEmpty())
                    {
                        var produto = QXg0rHB6eH.FirstOrDefault(a => a.ProdutoServico.Codigo == item.ProdutoServico.Codigo);
                        if (produto.IsNotNull()) registroC170.COD_CTA = produto.To<ProdutoEmpresa>()?.Produto?.CodigoContabil ?? string.Empty;
                    }
                    else
                    {
                        registroC170.COD_CTA = item.ProdutoServico.CodigoContabil;
                    }
                }
                else
                {
                    if (item.ProdutoServico.CodigoContabilEntrada.IsNullOrEmpty())
                    {
                        var produto = QXg0rHB6eH.FirstOrDefault(a => a.ProdutoServico.Codigo == item.ProdutoServico.Codigo);
                        if (produto.IsNotNull()) registroC170.COD_CTA = produto.To<ProdutoEmpresa>()?.Produto?.CodigoContabilEntrada ?? string.Empty;
                    }
                    else
                    {
                        registroC170.COD_CTA = item.ProdutoServico.CodigoContabilEntrada;
                    }
                }

                registroC170.IND_MOV = movimentoEstoque;
                registroC170.CFOP = item.OperacaoFiscal.Cfop.Codigo;
                registroC170.COD_NAT = notaFiscalFixoMovimentacao.NaturezaOperacao.Codigo.ToStringOrEmpty();

                // For third-party documents in Regular modality without IPI taxpayer status, IPI
                // and ST are added to the item value. Example: TotalBruto 100, IPI 10, ValorSt 5
                // gives VL_ITEM 115. A missing IPI or ST counts as 0.
                if (!emissaoPropria && !parametros.ContribuinteIpi && parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Regular)
                {
                    registroC170.VL_ITEM = item.TotalBruto + (item.To<IItemDocumentoAuxiliarProduto>()?.IPI.To<IValor>()?.Valor ?? 0) + (item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? 0);
                }
                else
                {
                    registroC170.VL_ITEM = item.TotalBruto;
                }

                item.ToDo<IItemDocumentoAuxiliarProduto>(itemProduto =>
                {
                    // Returning here leaves all ICMS and IPI fields of this C170 unset.
                    if (substituto && itemProduto.Percentual.ValorBaseCalculoSt > 0) return;

                    // Looks up a default ICMS setting by the company's UF IBGE code and the
                    // emitter indicator. A non-null result forces COD_SIT and CST_ICMS before any
                    // other tax value is filled.
                    var cstPadraoIcms = parametros.CustoPadraoIcmsPorUf.DevolveCsosn(notaFiscalFixoMovimentacao.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge, registroC100.IND_EMIT);

                    if (cstPadraoIcms != null)
                    {
                        registroC170.COD_SIT = "102";
                        registroC170.CST_ICMS = "00";
                    }
                    
                    // The order matters: actual base and ICMS values are copied first, then zeroed
                    // for COD_SIT 02, 08 or 03. The defaults below run afterwards, so they can
                    // still overwrite those zeros.
                    if (parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Regular)
                    {
                        if (item.CustoValorBaseCalculo != null && item.CustoValorBaseCalculo.ValorBascCalculo != null) registroC170.VL_BC_ICMS = item.CustoValorBaseCalculo.ValorBascCalculo.Value;
                        if (item.CustoValorIcms != null && item.CustoValorIcms.ValorIcms != null) registroC170.VL_ICMS = item.CustoValorIcms.ValorIcms.Value;

                        if (registroC170.COD_SIT == "02" || registroC170.COD_SIT == "08" || registroC170.COD_SIT == "03")
                        {
                            registroC170.VL_BC_ICMS = new decimal(0);
                            registroC170.VL_ICMS = new decimal(0);
                        }
                        
                        // Defaults apply only when at least one of the four base or ICMS values is
                        // missing and the default carries a non-empty CST.
                        if (item.CustoValorBaseCalculo == null || item.CustoValorBaseCalculo.ValorBascCalculo == null || item.CustoValorIcms == null || item.CustoValorIcms.ValorIcms == null)
                        {
                            if (cstPadraoIcms != null && !string.IsNullOrEmpty(cstPadraoIcms.SituacaoTributariaIcms))
                            {
                                registroC170.CST_ICMS = cstPadraoIcms.SituacaoTributariaIcms;
                                // Convert.ToInt32 throws if the default Cfop string is not
                                // numeric.
                                registroC170.CFOP = Convert.ToInt32(cstPadraoIcms.Cfop);
                                registroC170.VL_ITEM = item.TotalBruto;
                                if (cstPadraoIcms.AliquotaIcms != 0)
                                {
                                    registroC170.VL_BC_ICMS = item.TotalBruto;
                                    // AliquotaIcms is a percentage. Example: rate 18 on TotalBruto
                                    // 200 gives BC 200 and ICMS 36.
                                    registroC170.VL_ICMS = (cstPadraoIcms.AliquotaIcms / 100) * item.TotalBruto;
                                }
                                else
                                {
                                    // With a zero rate, VL_ICMS keeps whatever value was set
                                    // earlier; only the base and the rate are zeroed.
                                    registroC170.VL_BC_ICMS = new decimal(0);
                                    registroC170.ALIQ_ICMS = new decimal(0);
                                }
                            }
                        }
                    }

                    // IPI base and value are copied only in Regular modality, and each only when
                    // it has a value.
                    if (parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Regular)
                    {
                        if (item.CustoValorBaseCalculoIpi.IsNotNull() && item.CustoValorBaseCalculoIpi.ValorBascCalculo.HasValue) registroC170.VL_BC_IPI = item.CustoValorBaseCalculoIpi.ValorBascCalculo.Value;
                        if (item.CustoValorIpi.IsNotNull() && item.CustoValorIpi.ValorIpi.HasValue) registroC170.VL_IPI = item.CustoValorIpi.ValorIpi.Value;
                    }
                });

                item.ToDo<IItemDocumentoAuxiliarServico>(itemProduto =>
                {
                    // All four ISS fields are written together, and only when both the ISS base
                    // and the ISS value are present. The municipality comes from the company's
                    // main address, not from the document.
                    if (item.CustoValorBaseCalculoIss.IsNotNull() && item.CustoValorBaseCalculoIss.ValorBascCalculo.HasValue && item.CustoValorIss.IsNotNull() && item.CustoValorIss.ValorIss.HasValue)
                    {
                        registroC170.VL_BC_ISSQN = (decimal?)item.CustoValorBaseCalculoIss.ValorBascCalculo.Value;
                        registroC170.ALIQ_ISSQN = (decimal)item.CustoValorIss.Aliquota;
                        registroC170.VL_ISSQN = (decimal?)item.CustoValorIss.ValorIss.Value;
                        registroC170.COD_MUN_ISS = notaFiscalFixoMovimentacao.Empresa.EnderecoPrincipal.Municipio.CodigoIbge;
                    }

                });

                // Only companies whose main-address UF IBGE code is 26 get a C177. It is created
                // only when the matching QXg0rHB6eH product has a non-empty
                // CodigoInformacaoAdicionalUf.
                if (notaFiscalFixoMovimentacao.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge == 26)
                {
                    var produtoServico = QXg0rHB6eH.FirstOrDefault(a => a.ProdutoServico.Codigo == item.ProdutoServico.Codigo) as IProdutoServicoEmpresa;
                    if (produtoServico.IsNotNull())
                    {
                        var produto = produtoServico.To<ProdutoEmpresa>();
                        if (produto != null && !produto.CodigoInformacaoAdicionalUf.IsNullOrEmpty())
                        {
                            registroC170.CriarRegistroC177();
                            registroC170.RegistroC177.COD_INF_ITEM = produtoServico.To<ProdutoEmpresa>()?.CodigoInformacaoAdicionalUf ?? "";
                        }
                    }
                }

                // Each product item gets a C188 filled by its own CriarInformacoesAdicionave.
                item.ToDo<IItemDocumentoAuxiliarProduto>(itemProduto => itemProduto.CriarInformacoesAdicionave(registroC170.CriarRegistroC188()));


                item.ToDo<IItemDocumentoFiscal>(itemFiscal => itemFiscal.CarregarInformacoesAdicionaisItemInternal(registroC170.CriarInformacoesAdicionaisItem()));

                // Cancelled fuel entry items get no C190 fuel data.
                if (item is IItemDocumentoFiscalEntradaCombustivel && !item.Cancelado)
                {
                    CriarRegistroC190Combustiveis(item as IItemDocumentoFiscalEntradaCombustivel, registroC170);
                }

                // Runs after every other field is set, so the CFOP change sees the final C170
                // values; it applies only to outgoing model 01 notes.
                if (notaFiscalFixoMovimentacao.Modelo.Modelo.Equals("01") && notaFiscalFixoMovimentacao.Is<IMovimentacaoSaida>())
                {
                    ModificarCfopComSubstituicaoItem(item, registroC170);
                }

                // The cost center comes from the last history entry of the first installment. Any
                // missing link along the chain passes null.
                ArquivoSpedFiscalBloco0.CriarRegistro0200Movimentacao(item, parametros, spedFiscal, notaFiscalFixoMovimentacao.PagamentoRecebimento?.Parcelas?.FirstOrDefault()?.Historico?.LastOrDefault()?.CentroCusto);
                // Called once per item, so 0400 for the same movement is requested repeatedly.
                ArquivoSpedFiscalBloco0.CriarRegistro0400(movimentacao, spedFiscal);

                registroC100.AdicionarRegistroC170(registroC170);
            }
        }

        /// <summary>
        /// Writes a C140 with its C141 installments under the C100 for models 01 and 1A.
        /// </summary>
        private static void RegistroC100Parcelas(Movimentacao movimentacao, IRegistroC100 registroC100, ParametrosArquivoSpedFiscal parametros)
        {
            var documentoFiscal = movimentacao as DocumentoFiscal;

            if (HelperObject.IsNull(documentoFiscal) || parametros.PerfilSpedFiscal == PerfilSpedFiscal.C) return;

            var modelo = documentoFiscal.Modelo.Modelo;

            // Requires a payment/receipt document with at least one installment; otherwise nothing
            // is added.
            if ((modelo == "01" || modelo == "1A") && documentoFiscal.Is<IPagamentoRecebimento>() && ((IPagamentoRecebimento)documentoFiscal).Parcelas.Any())
            {
                var registroC140 = registroC100.AdicionarRegistroC140();

                // Purchase notes are marked as issued by a third party and every other document as
                // self-issued.
                registroC140.IND_EMIT = documentoFiscal.Is<NotaFiscalCompra>() ? EmitenteDoDocumentoFiscal.Terceiro : EmitenteDoDocumentoFiscal.Proprio;
                registroC140.IND_TIT = TipoDeTituloDeCredito.Orc;
                registroC140.NUM_TIT = documentoFiscal.Numero.ToStringOrEmpty();
                // Example: installments of 40 and 60 give QTD_PARC 2 and VL_TIT 100.
                registroC140.QTD_PARC = ((IPagamentoRecebimento)documentoFiscal).Parcelas?.Count() ?? 0;
                registroC140.VL_TIT = ((IPagamentoRecebimento)documentoFiscal).Parcelas?.Sum(a => a.Valor) ?? 0;

                foreach (var item in ((IPagamentoRecebimento)documentoFiscal).Parcelas)
                {
                    var registroC141 = registroC140.CriarRegistroC141();
                    // Throws if OrdemPagamento cannot be converted to an int.
                    registroC141.NUM_PARC = Convert.ToInt32(item.OrdemPagamento);
                    registroC141.DT_VCTO = item.DataVencimento;
                    registroC141.VL_PARC = item.Valor;
                    registroC140.AdicionarRegistroC141(registroC141);
                }
            }
        }

        /// <summary>
        /// Fills the C160 transport record for outgoing NotaFiscal movements of model 01 or 04.
        /// </summary>
        private static void CriarRegistroC160(Movimentacao movimentacao, IRegistroC100 registroC100)
        {
            var notaFiscal = movimentacao as NotaFiscal;

            if (HelperObject.IsNull(notaFiscal) || !HelperBool.In(notaFiscal.Modelo.Modelo, "01", "04") || !notaFiscal.Is<IMovimentacaoSaida>()) return;

            registroC100.CriarRegistroC160();

            registroC100.RegistroC160.COD_PART = notaFiscal.Transportador.Codigo.ToString();
            // Vehicle fields stay null when the note has no vehicle.
            registroC100.RegistroC160.VEIC_ID = notaFiscal.Veiculo?.Placa;
            registroC100.RegistroC160.UF_ID = notaFiscal.Veiculo?.Uf.Sigla;
            // Quantities and weights are summed over all volumes; a null volume list yields 0 for
            // each.
            registroC100.RegistroC160.QTD_VOL = notaFiscal.Volumes?.Sum(a => a.Quantidade) ?? 0;
            registroC100.RegistroC160.PESO_BRT = notaFiscal.Volumes?.Sum(a => a.PesoBruto) ?? 0;
            registroC100.RegistroC160.PESO_LIQ = notaFiscal.Volumes?.Sum(a => a.PesoLiquido) ?? 0;
        }
    }
}
