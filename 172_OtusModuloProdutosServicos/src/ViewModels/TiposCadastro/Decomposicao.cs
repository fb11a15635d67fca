/*
 * Sets up the decomposition product type with price, decomposition and normal stock tabs, added in
 * that order to the TipoProduto base.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using Otus.Modulo.ProdutosServicos.ViewModels.Decomposicoes;
using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public class Decomposicao : TipoProduto
    {
        public Decomposicao(ProdutoServicoEmpresaDto produtoServicoEmpresaDto,
            bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
            : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            // No component source is passed to the price view model, unlike Composicao.
            AdicionarAba(new PrecoAbaViewModel(new PrecoProdutoViewModel(ProdutoServicoEmpresaDto, null, empresaIsMatriz)));
            // The tab works on a copy of the DTO's component list. Unlike Composicao, the flag
            // here depends only on the head-office setting and not on stock quantity.
            AdicionarAba(new DecomposicaoAbaViewModel(new DecomposicaoViewModel(new List<ComponenteDto>(ProdutoServicoEmpresaDto.ProdutoServico.Produto.Componentes), EmpresaIsMatriz)));
            // The stock DTO is passed as is, without the EstoqueDtoNull substitution that
            // Composicao does.
            AdicionarAba(new EstoqueAbaViewModel(new EstoqueNormalViewModel(ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque, ProdutoServicoEmpresaDto.ProdutoServico.Tipo)));
        }

        public override TipoProdutoServico Tipo => TipoProdutoServico.Decomposicao;
    }
}
