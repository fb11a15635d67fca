/*
 * Builds the tab set for a DerivadoPetroleo product on top of the three tabs that TipoProduto adds
 * first. The constructor then appends price, derivative and stock tabs, so the final order is
 * product, taxation, tax reform, price, derivative, stock.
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
    public class DerivadoPetroleo : TipoProduto
    {
        public DerivadoPetroleo(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
        : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            AdicionarAba(new PrecoAbaViewModel(new PrecoProdutoViewModel(ProdutoServicoEmpresaDto, null, empresaIsMatriz)));
            // The derivative view model receives the whole DTO, and its tab is given the "DERIVADO
            // DE PETRÓLEO" caption here.
            AdicionarAba(new DerivadoPetroleoAbaViewModel(new DerivadoPetroleoViewModel(ProdutoServicoEmpresaDto, EmpresaIsMatriz), "DERIVADO DE PETRÓLEO"));
            // ProdutoEmpresa.Estoque is read directly, so a DTO without ProdutoEmpresa makes
            // construction throw NullReferenceException.
            AdicionarAba(new EstoqueAbaViewModel(new EstoqueNormalViewModel(ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque, ProdutoServicoEmpresaDto.ProdutoServico.Tipo)));
        }

        public override TipoProdutoServico Tipo { get { return TipoProdutoServico.DerivadoPetroleo; } }
    }
}
