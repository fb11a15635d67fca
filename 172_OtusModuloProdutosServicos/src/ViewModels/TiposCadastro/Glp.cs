/*
 * Builds the tab set for a Glp product. After the product, taxation and tax reform tabs from
 * TipoProduto, it appends price, Glp and stock tabs, in that order, for six tabs.
 */
using System;
using Otus.Modulo.ProdutosServicos.ViewModels.Combustiveis;
using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using Otus.Modulo.ProdutosServicos.ViewModels.Produtos;
using Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria;
using Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public class Glp : TipoProduto
    {
        public Glp(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
            : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            AdicionarAba(new PrecoAbaViewModel(new PrecoProdutoViewModel(ProdutoServicoEmpresaDto, null, empresaIsMatriz)));
            // The Glp view model gets only the ProdutoServico.Produto part of the DTO, while the
            // price model gets the whole DTO.
            AdicionarAba(new GlpAbaViewModel(new GlpViewModel(ProdutoServicoEmpresaDto.ProdutoServico.Produto, EmpresaIsMatriz)));
            // Uses EstoqueNormalViewModel, as DerivadoPetroleo and Vasilhame do, fed with the
            // company stock and the product type.
            AdicionarAba(new EstoqueAbaViewModel(new EstoqueNormalViewModel(ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque, ProdutoServicoEmpresaDto.ProdutoServico.Tipo)));
        }

        public override TipoProdutoServico Tipo { get { return TipoProdutoServico.Glp; } }
    }
}
