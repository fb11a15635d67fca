/*
 * Builds Sintegra type 60 records for fiscal-printer coupons. GerarRegistro60 turns one R02 record
 * into a 60M master record and attaches 60A totals built from R03 partial totalizers.
 * GerarRegistro60D and GerarRegistro60I then add per-product summaries and per-item lines to that
 * 60M, copying its issue date and serial, so they must run after it is filled. GerarRegistro60R
 * adds period-wide product summaries directly to Registro10. Every product record also registers
 * its item's product reference on Registro10, and every tax-status code comes from
 * RetornarSituacaoTributariaAliquota.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public static class ArquivoSintegraRegistro60
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IRegistro60M GerarRegistro60(this IRegistroR02 registroR02, IEnumerable<IRegistroR03> registrosR03, SintegraDefault sintegra)
        {
            // The 60M is obtained from Registro10, and its fields are copied from the R02 with two
            // exceptions: the model is fixed at "2D", and LimparEspacos is applied to the serial.
            var registro60M = sintegra.Registro10.CriarRegistro60M();
            registro60M.DataDeEmissao = registroR02.DataDoMovimento;
            registro60M.NumeroDeSerieDeFabricacao = registroR02.NumeroDeFabricacao.LimparEspacos();
            registro60M.NumeroDeOrdemSequencialDeEquipamento = registroR02.NumeroDeOrdemSequencialDeEquipamento;
            registro60M.ModeloDoDocumentoFiscal = "2D";
            registro60M.NumeroDoContadorDeOrdemDeOperacaoNoInicioDoDia = registroR02.NumeroCooInicial;
            registro60M.NumeroDoContadorDeOrdemDeOperacaoNoFinalDoDia = registroR02.NumeroCooFinal;
            registro60M.NumeroDoContadorDeReducaoZ = registroR02.CRZ;
            registro60M.ContadorDeReinicioDeOperacao = registroR02.CRO;
            registro60M.ValorDaVendaBruta = registroR02.VendaBrutaDiaria;
            registro60M.ValorDoTotalizadorGeralDoEquipamento = registroR02.GtFinal;
            // The 60A children are generated only after the master fields are set, and each one is
            // attached through AdicionarRegistro60A.
            registro60M.GerarRegistro60A(registrosR03);
            return registro60M;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GerarRegistro60A(this object registro, IEnumerable<IRegistroR03> registrosR03)
        {
            // R03 rows are merged by date, serial and totalizer, and their ValorAcumulado values
            // are summed; for example, two rows for the same key holding 10.00 and 5.50 become one
            // 60A of 15.50. Groups whose totalizer is "OPNF" or "AT" are dropped after summing.
            foreach (var registroR03 in registrosR03.ToListEmptyWhenNull().GroupBy(g => new { g.DataDoMovimento, g.NumeroDeFabricacao, g.TotalizadorParcialSintegra }).Select(s => new { s.Key.DataDoMovimento, s.Key.NumeroDeFabricacao, s.Key.TotalizadorParcialSintegra, ValorAcumulado = s.Sum(x => x.ValorAcumulado) }).Where(x => !x.TotalizadorParcialSintegra.Equals("OPNF") && !x.TotalizadorParcialSintegra.Equals("AT")))
            {
                // The registro parameter is typed object and cast here, so anything that is not an
                // IRegistro60M throws InvalidCastException.
                var registro60A = ((IRegistro60M)registro).CriarRegistro60A();
                registro60A.DataDeEmissao = registroR03.DataDoMovimento;
                // The serial is taken from the R03 as is, without the LimparEspacos step applied
                // to the 60M serial.
                registro60A.NumeroDeSerieDeFabricacao = registroR03.NumeroDeFabricacao;
                // A seven-character totalizer is shortened with CopiarTexto using a count of 4,
                // and codes of any other length are kept whole.
                registro60A.SituacaoTributariaAliquota = registroR03.TotalizadorParcialSintegra.Length == 7 ? registroR03.TotalizadorParcialSintegra.CopiarTexto(Sentido.DeAteEsquerda, 4) : registroR03.TotalizadorParcialSintegra;
                registro60A.ValorAcumuladoNoTotalizadorParcial = registroR03.ValorAcumulado;
                ((IRegistro60M)registro).AdicionarRegistro60A(registro60A);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro60D(this IRegistro60M registro60M, IEnumerable<CupomFiscal> cuponsFiscais, SintegraDefault sintegra)
        {
            // Every item of every coupon is grouped by internal code and tax code, cancelled items
            // included; because cancelled items get "CANC", they form groups separate from live
            // sales of the same product.
            foreach (var vProdutoAgrupado in cuponsFiscais.SelectMany(x => x.ItensCupomFiscal).GroupBy(x => new
            {
                Codigo = x.ProdutoServico.CodigoInterno,
                SituacaoTributariaAliquota = x.RetornarSituacaoTributariaAliquota()
            }))
            {
                var registro60D = registro60M.CriarRegistro60D();
                // The date and serial are read from the 60M, so GerarRegistro60 must already have
                // set them.
                registro60D.DataDeEmissao = registro60M.DataDeEmissao;
                registro60D.NumeroDeSerieDeFabricacao = registro60M.NumeroDeSerieDeFabricacao;
                registro60D.CodigoDaMercadoriaProdutoOuServico = vProdutoAgrupado.Key.Codigo;
                registro60D.Quantidade = vProdutoAgrupado.Sum(x => x.Quantidade);
                // The value sums Total, whereas each 60I line uses TotalLiquido.
                registro60D.ValorDaMercadoriaProdutoOuServico = vProdutoAgrupado.Sum(x => x.Total);
                registro60D.SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico = vProdutoAgrupado.Key.SituacaoTributariaAliquota;

                // Only items of type ItemDocumentoFiscalSaidaProdutoCupomFiscal with a positive
                // AliquotaEcf add to the base; for example, bases 100 and 50 at 18 plus an exempt
                // item give 150.
                registro60D.BaseDeCalculoDoIcms = vProdutoAgrupado.OfType<ItemDocumentoFiscalSaidaProdutoCupomFiscal>()
                        .Where(x => x.AliquotaEcf > decimal.Zero).Sum(x => x.ValorParaCalculoBaseImposto);

                // The whole group's base is taxed at the first positive AliquotaEcf found, and
                // zero is passed when no item has one.
                registro60D.ValorDoIcms = CalculoService.CalcularValorImposto(registro60D.BaseDeCalculoDoIcms,
                    vProdutoAgrupado.OfType<ItemDocumentoFiscalSaidaProdutoCupomFiscal>()
                        .FirstOrDefault(x => x.AliquotaEcf > decimal.Zero)?.AliquotaEcf ?? decimal.Zero);

                registro60M.AdicionarRegistro60D(registro60D);
                // The reference of the group's first item, as a string, is registered on
                // Registro10 once per group.
                sintegra.Registro10.AdicionarProdutoServicoEmpresaReferencia(vProdutoAgrupado.First().ProdutoServicoEmpresaReferencia.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro60I(this IRegistro60M registro60M, IEnumerable<CupomFiscal> cuponsFiscais, SintegraDefault sintegra)
        {
            // One 60I is made for each item, in coupon order, with no grouping and no filtering of
            // cancelled items.
            foreach (var vCupomFiscal in cuponsFiscais)
                foreach (var vItemCupomFiscal in vCupomFiscal.ItensCupomFiscal)
                {
                    var registro60I = registro60M.CriarRegistro60I();
                    registro60I.DataDeEmissao = registro60M.DataDeEmissao;
                    registro60I.NumeroDeSerieDeFabricacao = registro60M.NumeroDeSerieDeFabricacao;
                    registro60I.ModeloDoDocumentoFiscal = "2D";
                    // The coupon's Coo identifies the document, and the item's Numero identifies
                    // the line within it.
                    registro60I.NumeroDeOrdemDoDocumentoFiscal = vCupomFiscal.Coo;
                    registro60I.NumeroDoItem = vItemCupomFiscal.Numero;
                    registro60I.CodigoDaMercadoriaProdutoOuServico = vItemCupomFiscal.ProdutoServico.CodigoInterno;
                    registro60I.Quantidade = vItemCupomFiscal.Quantidade;
                    registro60I.ValorDaMercadoriaProduto = vItemCupomFiscal.TotalLiquido;
                    registro60I.SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico = vItemCupomFiscal.RetornarSituacaoTributariaAliquota();
                    // When To yields null, both the base and the rate passed to
                    // CalcularValorImposto fall back to zero.
                    registro60I.BaseDeCalculoDoIcms = vItemCupomFiscal.To<ItemDocumentoFiscalSaidaProdutoCupomFiscal>()?.ValorParaCalculoBaseImposto ?? decimal.Zero;
                    registro60I.ValorDoIcms = CalculoService.CalcularValorImposto(registro60I.BaseDeCalculoDoIcms, vItemCupomFiscal.To<ItemDocumentoFiscalSaidaProdutoCupomFiscal>()?.AliquotaEcf ?? decimal.Zero);

                    registro60M.AdicionarRegistro60I(registro60I);
                    // The reference is registered per item, so a product sold several times is
                    // registered several times.
                    sintegra.Registro10.AdicionarProdutoServicoEmpresaReferencia(vItemCupomFiscal.ProdutoServicoEmpresaReferencia.ToString());
                }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro60R(this IEnumerable<CupomFiscal> cuponsFiscais, SintegraDefault sintegra)
        {
            // Cancelled items are removed before grouping, so unlike the 60D records no "CANC"
            // group appears here.
            foreach (var vProdutoAgrupado in cuponsFiscais.SelectMany(x => x.ItensCupomFiscal).Where(y => !y.Cancelado).GroupBy(x => new
            {
                Codigo = x.ProdutoServico.CodigoInterno,
                SituacaoTributariaAliquota = x.RetornarSituacaoTributariaAliquota()
            }))
            {
                var registro60R = sintegra.Registro10.CriarRegistro60R();
                // Every 60R gets the same month and year, taken from Registro10.DataFinal.
                registro60R.MesEAnoDeEmissao = sintegra.Registro10.DataFinal;
                registro60R.CodigoDaMercadoriaProdutoOuServico = vProdutoAgrupado.Key.Codigo;
                registro60R.Quantidade = vProdutoAgrupado.Sum(x => x.Quantidade);
                registro60R.ValorDaMercadoriaProdutoOuServico = vProdutoAgrupado.Sum(x => x.Total);
                registro60R.SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico = vProdutoAgrupado.Key.SituacaoTributariaAliquota;
                // The base follows the same positive-AliquotaEcf rule as the 60D records.
                registro60R.BaseDeCalculoIcms = vProdutoAgrupado.OfType<ItemDocumentoFiscalSaidaProdutoCupomFiscal>()
                        .Where(x => x.AliquotaEcf > decimal.Zero).ToListEmptyWhenNull().Sum(x => x.ValorParaCalculoBaseImposto);

                // These records go straight to Registro10 rather than to a 60M.
                sintegra.Registro10.AdicionarRegistro60R(registro60R);
                sintegra.Registro10.AdicionarProdutoServicoEmpresaReferencia(vProdutoAgrupado.First().ProdutoServicoEmpresaReferencia.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RetornarSituacaoTributariaAliquota(this object item)
        {
            // The cancelled check comes first, so a cancelled item gets "CANC" whatever its
            // taxation.
            if (item.ItemDocumentoFiscalCancelado())
                return "CANC";

            // A non-taxed item gets the SiglaSintegraAttribute description of its Tributacao
            // value.
            if (item.RetornarTributacao() != Tributacao.Tributada)
                return item.RetornarTributacao().RetornarDescricaoPeloValor<SiglaSintegraAttribute>();

            // The rate is rounded to two decimals, padded, stripped of commas and right-filled to
            // four characters; for example, 18 gives "18" and then "1800".
            return item.RetornarAliquota().To<double>().Round(2).ToStringOrEmpty().PreencherComCaractereEsquerda(2, '0').Replace(",", string.Empty).PreencherComCaractereDireita(4, '0');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ItemDocumentoFiscalCancelado(this object item)
        {
            // This helper and the two below cast to IItemDocumentoAuxiliar, so any other item type
            // throws InvalidCastException.
            return ((IItemDocumentoAuxiliar)item).Cancelado;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tributacao RetornarTributacao(this object item)
        {
            return ((IItemDocumentoAuxiliar)item).Tributacao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal RetornarAliquota(this object item)
        {
            return ((IItemDocumentoAuxiliar)item).Aliquota;
        }
    }
}
