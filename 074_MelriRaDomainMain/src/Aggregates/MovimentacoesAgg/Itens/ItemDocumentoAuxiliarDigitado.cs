/*
 * Defines an abstract typed document item that passes every value, including the given total and
 * totalBruto, to ItemDocumentoDigitado. It then checks that unit price and quantity both lie
 * between 0.0001 and Decimal.MaxValue. The checks run only after the base constructor has
 * finished.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoAuxiliarDigitado : ItemDocumentoDigitado
    {
        public ItemDocumentoAuxiliarDigitado()
        {
        }

        /// <summary>
        /// Parameter order differs from ItemDocumentoAuxiliar: frete and seguro come after ncmNbs
        /// and before total. Empresa and destinatario come near the end and are forwarded in that
        /// position.
        /// </summary>
        protected ItemDocumentoAuxiliarDigitado(decimal quantidade, decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, decimal frete, decimal seguro, decimal total, decimal totalBruto, bool cancelado, string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, IPISCOFINS pis, IPISCOFINS cofins,  string numeroPedidoCompra, string numeroItemPedidoCompra, PessoaHistorico empresa, PessoaHistorico destinatario, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)
            : base(quantidade, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, frete, seguro, total, totalBruto, cancelado, observacaoDigitada, autorizacoes, pis, cofins, numeroPedidoCompra, numeroItemPedidoCompra, empresa, destinatario, percentualReformaTributaria, segmentacao)
        {

            // A unit price of zero, a negative price, or a value such as 0.00005 falls outside the
            // range. The message is formatted with the field name and the runtime type name of the
            // concrete item.
            AssertionConcern.AssertArgumentRange(
                precoUnitario,
                new decimal(0.0001),
                Decimal.MaxValue,
                string.Format(Messages.exception_Invalido, "PrecoUnitario", this.GetType().Name));

            // Quantity gets the same lower bound as the price, so a quantity of zero is out of
            // range, and so is a positive quantity smaller than 0.0001.
            AssertionConcern.AssertArgumentRange(
                 quantidade,
                 new decimal(0.0001),
                 Decimal.MaxValue,
                 string.Format(Messages.exception_Invalido, "Quantidade", this.GetType().Name));
        }
    }
}
