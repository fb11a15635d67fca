/*
 * Builds a Reduction Z message from a list of sale items and the reduction header data. The
 * header's counters, dates and totals are copied first. Items are then grouped by totalizer, and
 * within each totalizer by internal code plus barcode, giving one product or service entry per
 * group. Each entry holds the group's summed quantity, discount, surcharge, cancelled total and
 * net total. A totalizer's value comes from the first header totalizer that ValidarTotalizador
 * accepts, or 0 when none does. If no totalizer was added, one zero-valued totalizer named by the
 * NTincid tax sigla is added.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
    public static class ArquivoReducaoZ
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ReducaoZ GerarArquivoReducaoZ(this IEnumerable<EnvioPafEcfItem> itens, EnvioPafEcfReducaoZ envioPafEcfReducaoZ)
        {
            var reducaoZ = new ReducaoZ();
            reducaoZ.Mensagem.Estabelecimento.Ie = envioPafEcfReducaoZ.Ie;
            reducaoZ.Mensagem.Ecf.NumeroFabricacao = envioPafEcfReducaoZ.NumeroFabricacao;
            // The model description is mapped to a ModeloEcf value to choose the COO width: nine
            // zero-padded digits for the four listed models, six for all others. For example, Coo
            // 1234 becomes "000001234" or "001234". Longer numbers keep all their digits, because
            // the custom format pads but does not truncate.
            switch (envioPafEcfReducaoZ.Modelo.RetornarValorPelaDescription<ModeloEcf>())
            {
                case ModeloEcf.SWEDA_SW425FR:
                case ModeloEcf.SWEDA_SW450MFD:
                case ModeloEcf.BEMATECH_MP4200THF:
                case ModeloEcf.BEMATECH_MP4200TH1:
                    reducaoZ.Mensagem.Ecf.DadoReducaoZ.COO = envioPafEcfReducaoZ.Coo.ToString("000000000");
                    break;
                default:
                    reducaoZ.Mensagem.Ecf.DadoReducaoZ.COO = envioPafEcfReducaoZ.Coo.ToString("000000");
                    break;
            }
            reducaoZ.Mensagem.Ecf.DadoReducaoZ.CRO = envioPafEcfReducaoZ.Cro;
            reducaoZ.Mensagem.Ecf.DadoReducaoZ.CRZ = envioPafEcfReducaoZ.Crz;
            reducaoZ.Mensagem.Ecf.DadoReducaoZ.DataReferencia = envioPafEcfReducaoZ.DataMovimento;
            reducaoZ.Mensagem.Ecf.DadoReducaoZ.DataHoraEmissaoReducaoZ = envioPafEcfReducaoZ.DataHora;
            reducaoZ.Mensagem.Ecf.DadoReducaoZ.GT = envioPafEcfReducaoZ.GrandeTotal;
            reducaoZ.Mensagem.Ecf.DadoReducaoZ.VendaBrutaDiaria = envioPafEcfReducaoZ.VendaBruta;
            // GroupBy keeps the order in which each Totalizador value first appears, so totalizers
            // are added in item order.
            var itensPorTotalizador = itens.GroupBy(x => x.Totalizador);
            foreach (var itemPorTotalizador in itensPorTotalizador)
            {
                // The first item of the group supplies the totalizer name and is used to match a
                // header totalizer.
                var item = itemPorTotalizador.FirstOrDefault();
                if (item != null)
                {
                    // With no matching header totalizer, Valor falls back to 0 but the totalizer
                    // is still added with its items.
                    var totalizador = envioPafEcfReducaoZ.Totalizadores.FirstOrDefault(x => item.ValidarTotalizador(x));
                    var totalizadorParcial = new TotalizadorParcial
                    {
                        Valor = totalizador?.Valor ?? 0,
                        Nome = item.Totalizador
                    };
                    // The anonymous-type key compares both codes by value. The same internal code
                    // with two different barcodes therefore yields two separate entries.
                    var itensPorCodigo = itemPorTotalizador.GroupBy(x => new
                    {
                        x.CodigoInterno,
                        x.CodigoBarras
                    });
                    foreach (var itemPorCodigo in itensPorCodigo)
                    {
                        // Only the first item supplies descriptive fields such as description and
                        // unit. The other items in the group add only to the sums.
                        var itemCancelar = itemPorCodigo.FirstOrDefault();
                        if (itemCancelar != null)
                        {
                            if (itemCancelar.IsServico)
                            {
                                // Services carry no GTIN, CEST or NCM. Quantity, discount and
                                // surcharge are summed over every item, cancelled ones included,
                                // while Total is split by Cancelado. For example, totals of 10
                                // (cancelled) and 15 give ValorCancelamento 10 and
                                // ValorTotalLiquido 15.
                                var servicoParcial = new ServicoReducaoZ
                                {
                                    CodigoProprio = itemCancelar.CodigoInterno,
                                    Descricao = itemCancelar.Descricao,
                                    Unidade = itemCancelar.SiglaUnidadeMedida,
                                    Quantidade = itemPorCodigo.Sum(x => x.Quantidade),
                                    ValorDesconto = itemPorCodigo.Sum(x => x.TotalDesconto),
                                    ValorAcrescimo = itemPorCodigo.Sum(x => x.TotalOutrasDespesas),
                                    ValorCancelamento = itemPorCodigo.Where(x => x.Cancelado).Sum(x => x.Total),
                                    ValorTotalLiquido = itemPorCodigo.Where(x => !x.Cancelado).Sum(x => x.Total)
                                };
                                totalizadorParcial.AdicionarProdutoServico(servicoParcial);
                            }
                            else
                            {
                                // Products use the same sums as services and also take the
                                // barcode, CEST and NCM from the first item.
                                var produtoParcial = new ProdutoReducaoZ
                                {
                                    CodigoGTIN = itemCancelar.CodigoBarras,
                                    CodigoCEST = itemCancelar.CodigoEspecificadorSubstituicaoTributaria,
                                    CodigoNCMSH = itemCancelar.Ncm,
                                    CodigoProprio = itemCancelar.CodigoInterno,
                                    Descricao = itemCancelar.Descricao,
                                    Unidade = itemCancelar.SiglaUnidadeMedida,
                                    Quantidade = itemPorCodigo.Sum(x => x.Quantidade),
                                    ValorDesconto = itemPorCodigo.Sum(x => x.TotalDesconto),
                                    ValorAcrescimo = itemPorCodigo.Sum(x => x.TotalOutrasDespesas),
                                    ValorCancelamento = itemPorCodigo.Where(x => x.Cancelado).Sum(x => x.Total),
                                    ValorTotalLiquido = itemPorCodigo.Where(x => !x.Cancelado).Sum(x => x.Total)
                                };
                                totalizadorParcial.AdicionarProdutoServico(produtoParcial);
                            }
                        }
                    }
                    // The totalizer is added only after all of its product and service entries are
                    // attached.
                    reducaoZ.Mensagem.Ecf.DadoReducaoZ.AdicionarTotalizador(totalizadorParcial);
                }
            }
            // This runs when no item produced a totalizer, for example with an empty item list.
            if (!reducaoZ.Mensagem.Ecf.DadoReducaoZ.TotalizadoresParciais.Any())
            {
                var totalizadorParcial = new TotalizadorParcial
                {
                    Valor = 0,
                    Nome = Tributacao.NTincid.RetornarDescricaoPeloValor<SiglaPafAttribute>()
                };
                reducaoZ.Mensagem.Ecf.DadoReducaoZ.AdicionarTotalizador(totalizadorParcial);
            }
            return reducaoZ;
        }
    }
}
