/*
 * A null-object CreditoServicoDto whose overridden getters return a placeholder service, empty
 * reference and quantity strings, and a zero price.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class CreditoServicoDtoNull : CreditoServicoDto
    {
        /// <summary>
        /// Each read builds a new ProdutoServicoEmpresaDtoNull, so two reads never return the same
        /// instance.
        /// </summary>
        public override ProdutoServicoEmpresaDto Servico => new ProdutoServicoEmpresaDtoNull();
        public override string ServicoReferencia => String.Empty;

        public override string QuantidadeCredito => String.Empty;

        public override decimal Preco => 0;
    }
}
