/*
 * Builds the inventory block (Block H) of a SPED Fiscal file from an inventory and a set of
 * movements. Init stores the movements and a deferred inventory getter. CriarBlocoH then writes
 * H001 and either H990 alone, or loads the inventory into _inventario and writes H001, H005 and
 * H990 in that order. H005 receives one H010 per selected inventory item, and each H010 gets an
 * H020 unless the reason is end of period. Every H010 also adds a 0200 record in Block 0 through
 * ArquivoSpedFiscalBloco0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public class ArquivoSpedFiscalBlocoH
    {
        /// <summary>
        /// Searched once per inventory item to find entry fiscal-document items for the same
        /// product, which feed the VL_ITEM_IR calculation.
        /// </summary>
        private readonly IEnumerable<Aggregates.MovimentacoesAgg.Movimentacao> _movimentacoes;
        /// <summary>
        /// Called only when EscriturarBlocoH is set, so the inventory is not built for files that
        /// skip Block H.
        /// </summary>
        private readonly Func<Inventario> _obterInventario;

        /// <summary>
        /// Assigned in CriarBlocoH just before CriarRegistroH005 reads it, so the H005 step depends
        /// on that call order.
        /// </summary>
        private Inventario _inventario;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ArquivoSpedFiscalBlocoH(IEnumerable<Aggregates.MovimentacoesAgg.Movimentacao> movimentacoes, Func<Inventario> obterInventario)
        {
            _movimentacoes = movimentacoes;
            _obterInventario = obterInventario;
        }

        /// <summary>
        /// Sets neither field, so an instance built this way has no movements or inventory getter
        /// for CriarBlocoH to use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ArquivoSpedFiscalBlocoH()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ArquivoSpedFiscalBlocoH Init(IEnumerable<Aggregates.MovimentacoesAgg.Movimentacao> movimentacoes, Func<Inventario> obterInventario)
        {
            return new ArquivoSpedFiscalBlocoH(movimentacoes, obterInventario);
        }

        /// <summary>
        /// Returns the same instance so block creation can be chained.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ArquivoSpedFiscalBlocoH CriarBlocoH(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            spedFiscal.Arquivo.Versao.BlocoH.CriarRegistroH001();
            if (!parametros.EscriturarBlocoH)
            {
                spedFiscal.Arquivo.Versao.BlocoH.CriarRegistroH990();
            }
            else
            {
                _inventario = _obterInventario();
                CriarRegistrosBlocoH(parametros, spedFiscal);
            }
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistrosBlocoH(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // The order matters: H005 and its children are built between the opening H001 and the
            // closing H990.
            spedFiscal.Arquivo.Versao.BlocoH.CriarRegistroH001();
            CriarRegistroH005(parametros, spedFiscal);
            spedFiscal.Arquivo.Versao.BlocoH.CriarRegistroH990();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroH005(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var itensInventario = new List<InventarioItem>();
            // For a change in taxation, only items whose last state-tax change date falls in the
            // window are kept. The start date is included and the end date is excluded, comparing
            // dates only: with 01/03 to 31/03, a change on 31/03 is left out.
            if (parametros.MotivoInventarioSpedFiscal == MotivoInventarioSpedFiscal.MudancaDeFormaDeTributacaoDaMercadoria)
            {
                var itensAlterados = _inventario.Itens.Where(itemInventario =>
                {
                    if (itemInventario.ProdutoEmpresa.DataUltimaAlteracaoTributacaoEstadual.Date >= parametros.DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria.Date)
                        return itemInventario.ProdutoEmpresa.DataUltimaAlteracaoTributacaoEstadual.Date < parametros.DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria.Date;
                    return false;
                });

                // With neither flag, every changed item is taken. Otherwise each flag adds its own
                // subset. The two conditions are exact opposites, so setting both flags adds each
                // changed item once.
                if (!parametros.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria && !parametros.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado)
                {
                    itensInventario.AddRange(itensAlterados);
                }
                else
                {
                    if (parametros.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria)
                    {
                        itensInventario.AddRange(itensAlterados.Where(itemInventario => itemInventario.ProdutoEmpresa.ProdutoServico.Csosn.Cst <= 0 && itemInventario.ProdutoEmpresa.ProdutoServico.Cst.Cst <= 0));
                    }

                    if (parametros.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado)
                    {
                        itensInventario.AddRange(itensAlterados.Where(itemInventario => itemInventario.ProdutoEmpresa.ProdutoServico.Csosn.Cst > 0 || itemInventario.ProdutoEmpresa.ProdutoServico.Cst.Cst > 0));
                    }
                }
            }
            else
            {
                // Any other reason lists every inventory item.
                itensInventario.AddRange(_inventario.Itens);
            }

            var registroH005 = spedFiscal.Arquivo.Versao.BlocoH.RegistroH001.CriarRegistroH005();
            registroH005.DT_INV = parametros.DataInventario;
            // VL_INV is the sum of item totals. It is computed after filtering, so it matches only
            // the listed items.
            registroH005.VL_INV = itensInventario.Sum(itemInventario => itemInventario.Total);
            registroH005.MOT_INV = parametros.MotivoInventarioSpedFiscal;

            // When the sum is zero or negative, H005 is still added but with no H010 children.
            if (registroH005.VL_INV > 0)
                itensInventario.ForEach(itemInventario => CriarRegistroH010(registroH005, itemInventario, parametros, spedFiscal));

            spedFiscal.Arquivo.Versao.BlocoH.RegistroH001.AdicionarRegistroH005(registroH005);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroH010(IRegistroH005 registroH005, InventarioItem itemInventario, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var registroH010 = registroH005.CriarRegistroH010();
            registroH010.COD_ITEM = itemInventario.ProdutoEmpresa.ProdutoServico.CodigoInterno.ToStringOrEmpty();
            registroH010.UNID = itemInventario.ProdutoEmpresa.ProdutoServico.UnidadeMedida.Sigla;
            registroH010.QTD = itemInventario.Quantidade;
            registroH010.VL_UNIT = itemInventario.Preco;
            registroH010.VL_ITEM = itemInventario.Total;
            // The ownership indicator is the same fixed value for every item.
            registroH010.IND_PROP = IndicadorDePropriedade.InformanteProprietarioMercadoriasPosseTerceiros;
            registroH010.COD_CTA = itemInventario.ProdutoEmpresa.ProdutoServico.CodigoContabilEntrada;
            // Stays 0 when no entry items match or their total quantity is 0, making VL_ITEM_IR
            // equal VL_ITEM.
            decimal valorTotalDoPisDoItemProduto = 0;
            try
            {
                // Keeps movements that are both entries and fiscal documents, then takes their
                // product items whose product reference equals this inventory item's product id.
                var itensEntrada = _movimentacoes.OfType<IMovimentacaoEntrada>().OfType<DocumentoFiscal>()
                    .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => x.ProdutoServicoEmpresaReferencia.Equals(itemInventario.ProdutoEmpresa.Id)))
                    .ToListEmptyWhenNull();

                if (itensEntrada.Any())
                {
                    var quantidadeTotal = itensEntrada.Sum(s => s.Quantidade);
                    // Each entry item contributes the taxed-rate value if present, otherwise the
                    // PIS value, otherwise the COFINS value, otherwise 0.
                    var valorTotal = itensEntrada.Sum(s =>
                    {
                        var percentualTributado = s.Percentual as IPercentualTributado;
                        if (percentualTributado != null)
                            return percentualTributado.Valor;

                        return (s.PIS as IValor)?.Valor ?? (s.COFINS as IValor)?.Valor ?? 0;
                    });

                    // Per-unit average. For example, entries of quantity 4 and 6 with values 3 and
                    // 7 give 10 / 10 = 1. A zero total quantity yields 0 instead of dividing.
                    valorTotalDoPisDoItemProduto = quantidadeTotal == 0 ? 0 : valorTotal / quantidadeTotal;
                }
            }
            catch (Exception e)
            {
                // The new exception carries only the original message text, appended after a fixed
                // prefix, and does not keep the original exception as its inner exception.
                throw new Exception("Não foi possível calcular o Valor do Item para Imposto de Renda (H010)\n" + e.Message);
            }

            // Subtracts the per-unit average from the item total. For example, VL_ITEM 100 with an
            // average of 1 gives 99.
            registroH010.VL_ITEM_IR = registroH010.VL_ITEM - valorTotalDoPisDoItemProduto;
            // At end of the assessment period no H020 is produced. The H010 and the 0200 record
            // are still added.
            if (parametros.MotivoInventarioSpedFiscal == MotivoInventarioSpedFiscal.FimPeriodoApuracao)
            {
                registroH005.AdicionarRegistroH010(registroH010);
                ArquivoSpedFiscalBloco0.CriarRegistro0200Inventario(itemInventario, parametros, spedFiscal);
                return;
            }

            // H020 is attached to the H010 before the H010 is added to H005.
            CriarRegistroH020(registroH010, itemInventario, parametros);
            registroH005.AdicionarRegistroH010(registroH010);
            ArquivoSpedFiscalBloco0.CriarRegistro0200Inventario(itemInventario, parametros, spedFiscal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CriarRegistroH020(IRegistroH010 registroH010, InventarioItem itemInventario, ParametrosArquivoSpedFiscal parametros)
        {
            var registroH020 = registroH010.CriarRegistroH020();
            decimal percentualDeIcmsSt;

            // The non-contributor percentage is the source of the CST, base and rate.
            var percentualEstadual = itemInventario.PercentualNaoContrinuinte;
            // The company must be an Emitente; otherwise the cast yields null and reading
            // RegimeTributario throws.
            var emitente = parametros.Empresa as Emitente;
            var regimeTributario = emitente.RegimeTributario;

            var percentualBaseCalculo = percentualEstadual is IPercentualTributado ? ((IPercentualTributado) percentualEstadual).PercentualBaseCalculo : 0;
            // Uses the unit price, not the item total. For example, price 50 with an 80% base
            // gives a BC_ICMS of 40. A percentage that is not taxed gives a base of 0.
            var valorBase = (itemInventario.Preco * (percentualBaseCalculo))/100;
            registroH020.BC_ICMS = valorBase;

            // Simples Nacional regimes report only the situation code. Other regimes join the
            // origin and situation codes as text and parse the result, so origin 2 and situation
            // 10 give 210.
            if (regimeTributario.Is<SimplesNacional>() || regimeTributario.Is<SimplesNacionalMei>() ||
                regimeTributario.Is<SimplesNacionalMe>())
            {
                registroH020.CST_ICMS = percentualEstadual.SituacaoTributaria.Codigo;
            }
            else
            {
                registroH020.CST_ICMS = Convert.ToInt32(string.Concat(percentualEstadual.OrigemMercadoria.Codigo, percentualEstadual.SituacaoTributaria.Codigo));
            }

            // The rate is read only when the percentage is taxed, otherwise it is 0. VL_ICMS is
            // base times rate over 100, so 40 at 18 gives 7.2.
            percentualDeIcmsSt = percentualEstadual is IPercentualTributado ? ((IPercentualIcms) percentualEstadual).PercentualIcms : 0;
            registroH020.VL_ICMS = registroH020.BC_ICMS * (percentualDeIcmsSt / 100);
            registroH010.AdicionarRegistroH020(registroH020);
        }
    }
}
