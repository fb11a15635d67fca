/*
 * Defines the abstract typed-in entry item. It derives from ItemDocumentoFiscalDigitado, not from
 * ItemDocumentoFiscalEntrada, so it sits on a separate branch of the item hierarchy. Unlike the
 * other constructors shown, its full constructor has no decimal-place arguments and takes total
 * and totalBruto directly. After forwarding everything to the base constructor, it assigns PIS and
 * COFINS once more, so those two properties end up holding the given arguments whatever the base
 * did with them.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Abstract, so concrete typed-in entry items must subclass it; it declares no fields of its
    /// own.
    /// </summary>
    public abstract class ItemDocumentoFiscalEntradaDigitado : ItemDocumentoFiscalDigitado
    {
        /// <summary>
        /// Parameter order differs from the base call: pis and cofins follow ncmNbs here but are
        /// passed after autorizacoes, and empresa and destinatario come last before the tax
        /// percentage. The totals are supplied by the caller, so this constructor does not compute
        /// them from quantity and price.
        /// </summary>
        protected ItemDocumentoFiscalEntradaDigitado(decimal quantidade,
                                                     decimal precoUnitario,
                                                     decimal descontoDigitado,
                                                     decimal descontoProporcional,
                                                     decimal outrasDespesasDigitado,
                                                     decimal outrasDespesasProporcional,
                                                     DateTime dataHora,
                                                     string observacao,
                                                     ProdutoServicoHistorico produtoServico,
                                                     ObjectId produtoServicoEmpresaReferencia,
                                                     NCMNBS ncmNbs,
                                                     IPISCOFINS pis,
                                                     IPISCOFINS cofins,
                                                     decimal frete,
                                                     decimal seguro,
                                                     decimal total,
                                                     decimal totalBruto,
                                                     bool cancelado,
                                                     string observacaoDigitada,
                                                     IEnumerable<Autorizacao> autorizacoes,
                                                     string numeroPedidoCompra,
                                                     string numeroItemPedidoCompra,
                                                     PessoaHistorico empresa,
                                                     PessoaHistorico destinatario,
                                                     IPercentualReformaTributaria percentualReformaTributaria,
                                                     Segmentacao segmentacao)
            : base(quantidade,
                   precoUnitario,
                   descontoDigitado,
                   descontoProporcional,
                   outrasDespesasDigitado,
                   outrasDespesasProporcional,
                   dataHora,
                   observacao,
                   produtoServico,
                   produtoServicoEmpresaReferencia,
                   ncmNbs,
                   frete,
                   seguro,
                   total,
                   totalBruto,
                   cancelado,
                   observacaoDigitada,
                   autorizacoes,
                   pis,
                   cofins,
                   numeroPedidoCompra,
                   numeroItemPedidoCompra,
                   empresa,
                   destinatario,
               percentualReformaTributaria,
               segmentacao)
        {
            // Runs after the base constructor has finished, so these assignments take precedence
            // over any value the base stored or derived for PIS and COFINS. A null argument is
            // stored as null.
            PIS = pis;
            COFINS = cofins;
        }

        /// <summary>
        /// Adds nothing to the base parameterless constructor, so PIS, COFINS and the totals remain
        /// at the base's defaults.
        /// </summary>
        public ItemDocumentoFiscalEntradaDigitado()
        {
        }
    }
}
