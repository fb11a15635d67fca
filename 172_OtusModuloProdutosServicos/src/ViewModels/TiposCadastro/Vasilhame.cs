/*
 * Builds the tab set for a Vasilhame product: the three shared TipoProduto tabs, then price and
 * stock. It matches Normal except that stock uses EstoqueNormalViewModel, as Glp and
 * DerivadoPetroleo do.
 */
using System;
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
    public class Vasilhame : TipoProduto
    {
        public Vasilhame(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
            : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            AdicionarAba(new PrecoAbaViewModel(new PrecoProdutoViewModel(ProdutoServicoEmpresaDto, null, empresaIsMatriz)));
            // ProdutoEmpresa and ProdutoServico are dereferenced here, so the DTO must have both
            // set or construction throws NullReferenceException.
            AdicionarAba(new EstoqueAbaViewModel(new EstoqueNormalViewModel(ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque, ProdutoServicoEmpresaDto.ProdutoServico.Tipo)));
        }

        public override TipoProdutoServico Tipo { get { return TipoProdutoServico.Vasilhame; } }
    }
}
