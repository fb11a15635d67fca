/*
 * Adds the three tabs that every product type shares (product, taxation and tax reform) before any
 * derived constructor body runs. These therefore come first for Normal, Glp, Vasilhame,
 * DerivadoPetroleo, Medicamento and ProdutoProduzido.
 */
using System;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using Otus.Modulo.ProdutosServicos.ViewModels.Produtos;
using Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria;
using Otus.Modulo.ProdutosServicos.ViewModels.Servicos;
using Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public abstract class TipoProduto : TipoCadastro
    {
        protected TipoProduto(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
        : base(produtoServicoEmpresaDto, empresaIsMatriz)
        {
            // validarIdentificadores is handed only to the product view model, and cestService
            // only to the tax view model below.
            AdicionarAba(new ProdutoAbaViewModel(new ProdutoViewModel(ProdutoServicoEmpresaDto, EmpresaIsMatriz, validarIdentificadores)));
            AdicionarAba(new TributacaoAbaViewModel(new TributacaoProdutoViewModel(ProdutoServicoEmpresaDto, cestService)));
            AdicionarAba(new ReformaTributariaAbaViewModel(new ReformaTributariaViewModel(ProdutoServicoEmpresaDto)));
        }
    }
}
