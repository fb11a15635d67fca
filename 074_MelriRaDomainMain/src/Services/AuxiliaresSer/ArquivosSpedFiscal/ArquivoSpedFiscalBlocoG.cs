/*
 * Writes block G of a SPED Fiscal file through the spedFiscal factory. CriarBlocoG opens the
 * block, optionally fills one G110 period record and closes it. Each non-cancelled item of a
 * concluded asset-entry document whose installment falls between 1 and 48 becomes one G125 record,
 * with one G130 document record and one G140 item record nested under it, and also triggers a 0300
 * record through ArquivoSpedFiscalBloco0. The G110 totals come from the other movements, excluding
 * entries, while the opening balance and the installment sum are accumulated while the G125
 * records are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public class ArquivoSpedFiscalBlocoG
    {
        #region Constants

        /// <summary>
        /// ICMS of each asset is split into this many monthly installments, and any entry whose
        /// installment number for the period falls outside 1 to 48 is skipped.
        /// </summary>
        public const int TotalDeParcelasDoCiap = 48;

        #endregion Constants

        #region Static Readonly Fields

        /// <summary>
        /// Situation-tax codes that, besides CFOPs starting with "7", make
        /// IsOperacaoDeExportacaoForaDoPais count an item as export.
        /// </summary>
        private static readonly int[] Cfops4NotSt;

        #endregion Static Readonly Fields

        /// <summary>
        /// Reached only through Init, which passes the three sources in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArquivoSpedFiscalBlocoG(IEnumerable<Movimentacao> movimentacoes, IEnumerable<Movimentacao> entradasDeBensImobilizados, List<ProdutoServicoEmpresa> bensImobilizados)
        {
            this.Movimentacoes = movimentacoes.ToListEmptyWhenNull();
            this.EntradasDeBensImobilizados = entradasDeBensImobilizados.ToListEmptyWhenNull();
            this.BensImobilizados = bensImobilizados.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Leaves all three sources null, so only CriarRegistroG110's early return when
        /// EscriturarBlocoG is false keeps CriarBlocoG from reading them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoSpedFiscalBlocoG()
        {
        }

        #region #Private Readonly Fields#

        private readonly IEnumerable<Movimentacao> Movimentacoes;
        private readonly IEnumerable<Movimentacao> EntradasDeBensImobilizados;
        private readonly List<ProdutoServicoEmpresa> BensImobilizados;

        #endregion #Private Readonly Fields#

        #region #Factory#

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ArquivoSpedFiscalBlocoG Init(IEnumerable<Movimentacao> movimentacoes, IEnumerable<Movimentacao> entradasDeBensImobilizados, 
            List<ProdutoServicoEmpresa> bensImobilizados)
        {
            return new ArquivoSpedFiscalBlocoG(movimentacoes, entradasDeBensImobilizados, bensImobilizados);
        }

        #endregion #Factory#

        #region #Methods#

        /// <summary>
        /// G001 must come before G110 and G990 after it; when G110 is skipped the block is still
        /// opened and closed with nothing inside. Returns the same instance for chaining.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoSpedFiscalBlocoG CriarBlocoG(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            spedFiscal.Arquivo.Versao.BlocoG.CriarRegistroG001();

            this.CriarRegistroG110(parametros, spedFiscal);

            spedFiscal.Arquivo.Versao.BlocoG.CriarRegistroG990();
            return this;
        }
        #endregion #Methods#

        #region #Private#

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroG110(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // With block G not kept for the period, no G110, G125, G130, G140 or 0300 record is
            // written.
            if (!parametros.EscriturarBlocoG)
                return;

            var registroG110 = spedFiscal.Arquivo.Versao.BlocoG.RegistroG001.CriarRegistroG110();
            registroG110.DT_INI = parametros.DataInicial;
            registroG110.DT_FIN = parametros.DataFinal;

            // G125 records are created before the totals because SALDO_IN_ICMS and SOM_PARC are
            // set on registroG110 inside CriarRegistroG125.
            this.CriarRegistroG125(parametros, registroG110, spedFiscal);

            var itensDocumentoFiscal = this.GetItensDocumentoFiscal().ToList();
            // VL_TOTAL sums TotalBruto of non-cancelled items of concluded fiscal documents that
            // are not entries.
            registroG110.VL_TOTAL = itensDocumentoFiscal.Sum(x => x.TotalBruto);

            // VL_TRIB_EXP is the part of that same total whose items
            // IsOperacaoDeExportacaoForaDoPais accepts.
            registroG110.VL_TRIB_EXP = itensDocumentoFiscal.Where(item => IsOperacaoDeExportacaoForaDoPais(item)).Sum(item => item.TotalBruto);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroG125(ParametrosArquivoSpedFiscal parametros, IRegistroG110 registroG110, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            decimal saldoInicial = 0;
            decimal somaParcelas = 0;

            // Documents arrive in order of effective entry date, so G125 records follow that
            // order.
            foreach (var documentoFiscal in this.GetMovimentacoesDocumentoFiscal())
            {
                var dataMovimentacao = GetDataEfetivaEntrada(documentoFiscal);
                // Entry in March of one year with DataFinal in February of the next gives 12 - 1 +
                // 1 = 12. An entry after DataFinal's month gives 0 or less, and one 48 or more
                // months back gives over 48; both are skipped.
                var parcelaDoCiap = GetParcelaDoCiap(dataMovimentacao, parametros.DataFinal);

                if (parcelaDoCiap < 1 || parcelaDoCiap > TotalDeParcelasDoCiap)
                    continue;

                // Counts every non-cancelled item, including those skipped below, so NUM_ITEM in
                // G140 is the item's position among the document's non-cancelled items.
                var indexDoItem = 0;
                foreach (var item in documentoFiscal.Itens.Where(x => !x.Cancelado))
                {
                    indexDoItem++;
                    var bem = this.GetProdutoServicoEmpresa(item);

                    // Items whose product is not among BensImobilizados produce no records.
                    if (bem.IsNull())
                        continue;

                    var valorIcmsOperacao = GetValorIcmsOperacao(item);
                    var valorIcmsSubstituicaoTributaria = GetValorIcmsSubstituicaoTributaria(item);
                    var valorTotalIcms = valorIcmsOperacao + valorIcmsSubstituicaoTributaria;
                    // ICMS 1000 with ST 200 gives 1200 / 48 = 25.00, while 1000 alone gives
                    // 20.8333, rounded to 20.83.
                    var valorDaParcela = Math.Round(valorTotalIcms / TotalDeParcelasDoCiap, 2, MidpointRounding.AwayFromZero);
                    // Entries on or after the period start are marked IM, and earlier ones SI,
                    // meaning the asset was already held.
                    var isImobilizadoNoPeriodo = dataMovimentacao.Date >= parametros.DataInicial.Date;

                    var registro = registroG110.CriarRegistroG125();
                    registro.COD_IND_BEM = bem.ProdutoServico.CodigoInterno.ToStringOrEmpty();
                    registro.DT_MOV = dataMovimentacao;
                    registro.TIPO_MOV = isImobilizadoNoPeriodo ? TipoDeMovimentacaoDoBem.IM : TipoDeMovimentacaoDoBem.SI;
                    registro.VL_IMOB_ICMS_OP = valorIcmsOperacao;
                    registro.VL_IMOB_ICMS_ST = valorIcmsSubstituicaoTributaria;
                    registro.NUM_PARC = parcelaDoCiap;
                    registro.VL_PARC_PASS = valorDaParcela;

                    CriarRegistroG130(documentoFiscal, item, indexDoItem, registro);
                    registroG110.AdicionarRegistroG125(registro);

                    // Takes the cost centre from the last history entry of the document's first
                    // installment; a null anywhere along the chain yields null.
                    var centroCusto = documentoFiscal.PagamentoRecebimento?.Parcelas?.FirstOrDefault()?.Historico?.LastOrDefault()?.CentroCusto;
                    ArquivoSpedFiscalBloco0.CriarRegistro0300(bem, parametros, spedFiscal, centroCusto, parcelaDoCiap);

                    somaParcelas += valorDaParcela;

                    // Only assets held before the period add to the opening balance, as total ICMS
                    // minus the installments already taken. For example, 1000 with an installment
                    // of 20.83 at installment 13 gives 1000 - 12 × 20.83 = 750.04.
                    if (!isImobilizadoNoPeriodo)
                        saldoInicial += valorTotalIcms - (parcelaDoCiap - 1) * valorDaParcela;
                }
            }

            registroG110.SALDO_IN_ICMS = saldoInicial;
            registroG110.SOM_PARC = somaParcelas;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistroG130(DocumentoFiscal documentoFiscal, IItem item, int numeroDoItem, IRegistroG125 registroG125)
        {
            var registroG130 = registroG125.CriarRegistroG130();
            // Purchase notes are marked as issued by third parties; any other document type is
            // marked as issued by the company itself.
            registroG130.IND_EMIT = documentoFiscal.Is<NotaFiscalCompra>() ? EmitenteDoDocumentoFiscal.Terceiros : EmitenteDoDocumentoFiscal.EmissaoPropria;
            registroG130.COD_PART = documentoFiscal.Pessoa?.PessoaReferencia.ToStringOrEmpty();
            registroG130.COD_MOD = documentoFiscal.Modelo?.Modelo;
            registroG130.SERIE = documentoFiscal.Serie;
            registroG130.NUM_DOC = documentoFiscal.Numero;

            // The access key is set only when the document is one of these two types; otherwise
            // CHV_NFE_CTE stays unset.
            documentoFiscal.ToDo<DocumentoFiscalEletronico>(nfe => registroG130.CHV_NFE_CTE = nfe.ChaveAcesso);
            documentoFiscal.ToDo<NotaFiscalCompra>(compra => registroG130.CHV_NFE_CTE = compra.ChaveAcesso);

            registroG130.DT_DOC = documentoFiscal.DataHoraEmissao.Date;

            CriarRegistroG140(item, numeroDoItem, registroG130);
            registroG125.AdicionarRegistroG130(registroG130);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistroG140(IItem item, int numeroDoItem, IRegistroG130 registroG130)
        {
            var registroG140 = registroG130.CriarRegistroG140();
            // Receives the caller's counter, not an index into documentoFiscal.Itens.
            registroG140.NUM_ITEM = numeroDoItem;
            registroG140.COD_ITEM = item.ProdutoServico.CodigoInterno.ToStringOrEmpty();
            registroG140.QTDE = item.Quantidade;
            registroG140.UNID = item.ProdutoServico.UnidadeMedida?.Sigla;
            // Uses the same helpers as the parent G125, so the applied values equal
            // VL_IMOB_ICMS_OP and VL_IMOB_ICMS_ST.
            registroG140.VL_ICMS_OP_APLICADO = GetValorIcmsOperacao(item);
            registroG140.VL_ICMS_ST_APLICADO = GetValorIcmsSubstituicaoTributaria(item);

            registroG130.AdicionarRegistroG140(registroG140);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<DocumentoFiscal> GetMovimentacoesDocumentoFiscal()
        {
            // Only concluded fiscal documents among the asset entries take part, and their order
            // comes from GetDataEfetivaEntrada.
            return this.EntradasDeBensImobilizados
                .OfType<DocumentoFiscal>()
                .Where(x => x.Situacao.Is<Concluido>())
                .OrderBy(GetDataEfetivaEntrada);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<IItemDocumentoFiscal> GetItensDocumentoFiscal()
        {
            // Entries are excluded here, so asset purchases feed the G125 records but not
            // VL_TOTAL.
            return this.Movimentacoes
                .OfType<DocumentoFiscal>()
                .Where(x => x.IsNot<IMovimentacaoEntrada>() && x.Situacao.Is<Concluido>())
                .SelectMany(x => x.Itens)
                .OfType<IItemDocumentoFiscal>()
                .Where(item => !item.Cancelado);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsOperacaoDeExportacaoForaDoPais(IItemDocumentoFiscal item)
        {
            // A missing operation or CFOP leaves the result null, which GetValueOrDefault turns
            // into false.
            var isCfopDeExportacao = ((IItemDocumentoAuxiliar)item).OperacaoFiscal?.Cfop?.Codigo.ToStringOrEmpty().StartsWith("7");

            if (isCfopDeExportacao.GetValueOrDefault())
                return true;

            // When the CFOP does not mark an export, the item's situation-tax code is tested
            // against Cfops4NotSt; a missing code returns false.
            var codigoSituacaoTributaria = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.SituacaoTributaria?.Codigo;

            return codigoSituacaoTributaria.HasValue && codigoSituacaoTributaria.Value.In(Cfops4NotSt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IProdutoServicoEmpresa GetProdutoServicoEmpresa(IItem item)
        {
            // Matches the item's ProdutoServicoEmpresaReferencia against asset Ids and takes the
            // first hit; no hit gives null.
            return this.BensImobilizados.FirstOrDefault(x => x.Id.Equals(item.ProdutoServicoEmpresaReferencia)) as IProdutoServicoEmpresa;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DateTime GetDataEfetivaEntrada(DocumentoFiscal documentoFiscal)
        {
            var notaFiscal = documentoFiscal as NotaFiscal;

            // A NotaFiscal with an entry/exit date set uses that date, and any other document uses
            // its emission date; both keep the date part only.
            if (notaFiscal.IsNotNull() && notaFiscal.DataHoraEntradaSaida.Date != DateTime.MinValue.Date)
                return notaFiscal.DataHoraEntradaSaida.Date;

            return documentoFiscal.DataHoraEmissao.Date;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetParcelaDoCiap(DateTime dataMovimentacao, DateTime dataFinal)
        {
            return (dataFinal.Year - dataMovimentacao.Year) * 12 + (dataFinal.Month - dataMovimentacao.Month) + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static decimal GetValorIcmsOperacao(IItem item)
        {
            // Gives 0 when the item is not a product item or its percentual is not
            // IPercentualTributado.
            var percentual = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualTributado>();

            return percentual?.Valor ?? 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static decimal GetValorIcmsSubstituicaoTributaria(IItem item)
        {
            // Same as GetValorIcmsOperacao, but it reads ValorSt from an
            // IPercentualSubstituicaoTributaria percentual.
            var percentual = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual.To<IPercentualSubstituicaoTributaria>();

            return percentual?.ValorSt ?? 0;
        }
        #endregion #Private#
    }
}
