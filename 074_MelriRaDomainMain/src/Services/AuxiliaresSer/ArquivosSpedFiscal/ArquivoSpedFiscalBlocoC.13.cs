/*
 * Builds the daily summary rows of a fiscal report from manually entered consumer notes, as one
 * method of the partial ArquivoSpedFiscalBlocoC class. The notes are split by series and emission
 * day, and for each such pair the items of the concluded notes are totalled twice. One pass totals
 * them by tax situation code, CFOP and rate into BlocoE425 rows, and the other totals product
 * items by internal code and unit into BlocoE460 rows. The only state changed is the
 * EventosSpedFiscal passed in, whose two lists only grow, so calling the method again with the
 * same notes appends a second copy of every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Base.Pai;
using MelriRa.Infrastructure.Crosscutting.Boleto.Interfaces.Fluent;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Base;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Environment;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Extensions;
using MelriRa.Infrastructure.Crosscutting.NetFramework.LocalCipher;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CFOP.Fluent.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTs;
using Expressions=MelriRa.Infrastructure.Crosscutting.NetFramework.Areas.Expressions;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital.Base;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital.BlocoC100;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital.BlocoC400;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital.BlocoC405;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital.BlocoC425;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital.BlocoC460;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.ArquivoDigital.BlocoC470;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.FluentInterfaces.BlocoC400.BlocoC425;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Cst.Factories;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.FormasPagamento.Enum;
using MongoDB.Driver;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TablesType.CST;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TablesType.CSTIss;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TipoProdutoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Nfce;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Sintegra;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Sintegra.Adicionais;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils.Fluent.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.MovimentacoesVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.DocumentosVO.Nfce;
using MelriRa.Infrastructure.Crosscutting.ValueObject.DocumentosVO.Nfce.Fluent.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Base;
using MelriRa.Infrastructure.Crosscutting.Mongo.Areas.Collections.RegistroSistema.RegistroGerados;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Areas.Collections;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils.Fluent;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CST;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIcms;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Nulls;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TablesType.CSTIcms;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Caches;
using MelriRa.Infrastructure.Crosscutting.ValueObject.DocumentosVO.Ecf.Fluent;
using MelriRa.Infrastructure.Crosscutting.ValueObject.DocumentosVO.Nfce.Fluent;
using MelriRa.Infrastructure.Crosscutting.ValueObject.DocumentosVO.Nfe.Fluent.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.PagamentosVO.FormasPagamentos;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        #region Blocos elementos

        #region [ BLOCO_C425 ]

        /// <summary>
        /// Caller supplies the notes and the target bloco; for each series/day pair, that pair's
        /// E425 rows are appended before its E460 rows, and nothing already in either list is
        /// removed.
        /// </summary>
        private void CarregarBlocoE425(DateTime data, EventosSpedFiscal bloco, List<NotaFiscalManual> notas)
        {
            // The key uses only the date part of the emission time, so notes of one series issued
            // at 09:00 and 17:30 on the same day fall into one group. The lowest and highest
            // numbering cover notes in every situation, while the three value sums include only
            // notes whose Situacao is Concluido.
            var notasAgrupadas = notas.GroupBy(nfce => new System.Tuple<string, DateTime>(nfce.Serie, nfce.DataHoraEmissao.Date), (chave, nfce) => new
            {
                SerieEcf = chave.Item1,
                MenorCoo = nfce.Min(u => u.Numeracao),
                MaiorCoo = nfce.Max(u => u.Numeracao),
                DataEmissao = chave.Item2,
                ValorTotal = nfce.Where(a => HelperObject.Is<Concluido>(a.Situacao)).Sum(e => e.Valor),
                ValorProduto = nfce.Where(a => HelperObject.Is<Concluido>(a.Situacao)).Sum(e => e.ValorTotalProdutos - e.ValorDescontoProdutos),
                ValorServico = nfce.Where(a => HelperObject.Is<Concluido>(a.Situacao)).Sum(e => e.ValorTotalServicos - e.ValorDescontoServicos),
            });

            // ToList runs the grouping once; each element stands for one series/day pair and
            // drives one batch of appended rows.
            foreach (var notaAgrupada in notasAgrupadas.ToList())
            {
                // The full note list is filtered again instead of reusing the group, and this time
                // notes that are not Concluido are excluded, so their items never reach either set
                // of totals. The items of the matching notes are flattened into one list.
                var itens = notas.Where(nfce => HelperObject.Is<Concluido>(nfce.Situacao) && nfce.Serie == notaAgrupada.SerieEcf && nfce.DataHoraEmissao.Date == notaAgrupada.DataEmissao).SelectMany(nfce => nfce.Itens.OfType<IItemDocumentoFiscal>()).ToList();

                // A ProdutoHistorico item takes its CST from Percentual.SituacaoTributaria.Codigo
                // and its rate from PercentualIcms when the percentage is IPercentualTributado,
                // otherwise 0. Any other item is cast to a service: its ISS CST maps to 0 for
                // normal, 40 for exempt, 60 for substitute and 50 for anything else, and its rate
                // is the ISS Percentual only for IISSNormal. For example, two product items with
                // CST 0, CFOP 5102 and rate 18, valued 10 and 15, form one group whose
                // ValorOperacao is 25.
                var notasFiscaisConsumidorProduto = itens.GroupBy(notaFiscal => new System.Tuple<int, int, decimal>(HelperObject.Is<ProdutoHistorico>(notaFiscal.ProdutoServico) ? ((IItemDocumentoFiscalProduto)notaFiscal).Percentual.SituacaoTributaria.Codigo : HelperObject.Is<CSTISSNormal>(((IItemDocumentoFiscalServico)notaFiscal).ISS.CstIss) ? 0 : HelperObject.Is<CSTISSIsento>(((IItemDocumentoFiscalServico)notaFiscal).ISS.CstIss) ? 40 : HelperObject.Is<CSTISSSubstituto>(((IItemDocumentoFiscalServico)notaFiscal).ISS.CstIss) ? 60 : 50, notaFiscal.OperacaoFiscal.Cfop.Codigo, HelperObject.Is<ProdutoHistorico>(notaFiscal.ProdutoServico) ? ((IItemDocumentoFiscalProduto)notaFiscal).Percentual is IPercentualTributado ? ((IPercentualTributado)((IItemDocumentoFiscalProduto)notaFiscal).Percentual).PercentualIcms : decimal.Zero : ((IItemDocumentoFiscalServico)notaFiscal).ISS is IISSNormal ? ((IISSNormal)((IItemDocumentoFiscalServico)notaFiscal).ISS).Percentual : decimal.Zero), (chave, grupo) => new
                {
                    Cst = chave.Item1,
                    Cfop = chave.Item2,
                    Aliquota = chave.Item3,
                    ValorOperacao = grupo.Sum(c => c.Valor),
                    BaseCalculo = grupo.Sum(c => HelperObject.Is<ServicoHistorico>(c.ProdutoServico) ? (((IItemDocumentoFiscalServico)c).ISS is IISSNormal ? ((IISSNormal)((IItemDocumentoFiscalServico)c).ISS).ValorBaseCalculo : decimal.Zero) : (((IItemDocumentoFiscalProduto)c).Percentual is IPercentualTributado ? ((IPercentualTributado)((IItemDocumentoFiscalProduto)c).Percentual).ValorBaseCalculo : decimal.Zero)),
                    ValorImposto = grupo.Sum(c => HelperObject.Is<ServicoHistorico>(c.ProdutoServico) ? (((IItemDocumentoFiscalServico)c).ISS is IISSNormal ? ((IISSNormal)((IItemDocumentoFiscalServico)c).ISS).ValorIss : decimal.Zero) : (((IItemDocumentoFiscalProduto)c).Percentual is IPercentualTributado ? ((IPercentualTributado)((IItemDocumentoFiscalProduto)c).Percentual).ValorIcms : decimal.Zero)),
                    ValorReducaoBaseCalculo = grupo.Sum(c => HelperObject.Is<ServicoHistorico>(c.ProdutoServico) ? decimal.Zero : ((IItemDocumentoFiscalProduto)c).Percentual is IPercentualTributado ? ((IPercentualTributado)((IItemDocumentoFiscalProduto)c).Percentual).ValorBaseCalculo : decimal.Zero + ((IItemDocumentoFiscalProduto)c).ValorReducaoBaseCalculo),
                }).ToList();

                // Only product items take part, keyed by internal code plus unit symbol, so one
                // product sold by unit and by box yields two rows. PIS and COFINS add their Valor
                // only when tributado, otherwise they add zero; base and ICMS add their values
                // only when the percentage is IPercentualTributado.
                var notasAgrupadasProdutos = itens.OfType<IItemDocumentoFiscalProduto>().GroupBy(a => new System.Tuple<string, string>(a.ProdutoServico.CodigoInterno, a.ProdutoServico.UnidadeMedida.Sigla), (chave, notaFiscal) => new
                {
                    ProdutoCodigo = chave.Item1,
                    Quantidade = notaFiscal.Sum(c => c.Quantidade),
                    Sigla = chave.Item2,
                    ValorContabil = notaFiscal.Sum(c => c.Valor),
                    DescontosAcrescimos = notaFiscal.Sum(c => c.DescontosAcrescimos),
                    BaseCalculo = notaFiscal.Sum(c => c.Percentual is IPercentualTributado ? ((IPercentualTributado)c.Percentual).ValorBaseCalculo : decimal.Zero),
                    ValorIcms = notaFiscal.Sum(c => c.Percentual is IPercentualTributado ? ((IPercentualTributado)c.Percentual).ValorIcms : decimal.Zero),
                    ValorPis = notaFiscal.Sum(c => c.Pis is IPISCOFINSTributado ? ((IPISCOFINSTributado)c.Pis).Valor : decimal.Zero),
                    ValorCofins = notaFiscal.Sum(c => c.Cofins is IPISCOFINSTributado ? ((IPISCOFINSTributado)c.Cofins).Valor : decimal.Zero),
                });

                // Each CST/CFOP/rate group turns into one E425 row stamped with the group's
                // series, resolved through buscaSerieCache, and its emission day. The amounts are
                // formatted with "0.00", which rounds to two places and uses the current culture's
                // decimal separator, so a rate of 18 is written as 18.00 or 18,00.
                var linhaE425 = notasFiscaisConsumidorProduto.Select(e => new EventosSpedFiscal.BlocoE.BlocoE425()
                {
                    Serie = buscaSerieCache(notaAgrupada.SerieEcf),
                    CstIcmas = e.Cst.ToString(),
                    Cfop = e.Cfop.ToString(),
                    AliquotaIcms = e.Aliquota.ToString("0.00"),
                    DataEmissao = notaAgrupada.DataEmissao,
                    ValorOpr = e.ValorOperacao.ToString("0.00"),
                    ValorBc = e.BaseCalculo.ToString("0.00"),
                    ValorIcms = e.ValorImposto.ToString("0.00"),
                    ValorRedBc = e.ValorReducaoBaseCalculo.ToString("0.00"),
                    IndMovimento = Expressions.CONTROLE_SITUACAONFCE.DOCUMENTOS_SEM_MOVIMENTO_BOOL_DESCRICAO,
                });

                // ToList materializes the rows before adding them, which keeps the row order the
                // same as the order of the groups. The rows accumulate across all series/day pairs
                // in the same list.
                linhaE425.ToList().ForEach(bloco.BlocoE.BlocoE425.Add);

                // Each product group adds one E460 row with the quantity formatted to three
                // decimals (2.5 becomes 2.500) and the money values to two. These rows hold no
                // series or date, so they relate to their E425 rows only through their position,
                // directly after that pair's E425 rows.
                notasAgrupadasProdutos.ToList().ForEach(notaFiscal => bloco.BlocoE.BlocoE460.Add(new EventosSpedFiscal.BlocoE.BlocoE460.BlocoE460()
                {
                    CodigoProdutoServico = notaFiscal.ProdutoCodigo,
                    Quantidade = notaFiscal.Quantidade.ToString("0.000"),
                    Unidade = notaFiscal.Sigla,
                    ValorContabil = notaFiscal.ValorContabil.ToString("0.00"),
                    BaseCalculo = notaFiscal.BaseCalculo.ToString("0.00"),
                    ValorPis = notaFiscal.ValorPis.ToString("0.00"),
                    ValorCofins = notaFiscal.ValorCofins.ToString("0.00"),
                }));
            }
        }

        #endregion

        #endregion

    }
}
