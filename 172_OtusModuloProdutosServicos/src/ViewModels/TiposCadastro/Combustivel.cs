/*
 * Sets up the fuel product type on top of the shared TipoProduto base, which receives the product
 * DTO, the head-office flag, the identifier validation callback and the CEST service. The
 * constructor adds three tabs in a fixed order: price, petroleum-derivative data labelled
 * "COMBUSTÍVEL", and normal stock.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using Otus.Modulo.ProdutosServicos.ViewModels.Combustiveis;
using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using System;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public class Combustivel : TipoProduto
    {
        public Combustivel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto,
            bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
            : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            // The price view model gets null as its second argument, so it has no component
            // source, unlike Composicao, which passes ObterComponentes.
            AdicionarAba(new PrecoAbaViewModel(new PrecoProdutoViewModel(ProdutoServicoEmpresaDto, null, empresaIsMatriz)));
            AdicionarAba(new DerivadoPetroleoAbaViewModel(new DerivadoPetroleoViewModel(ProdutoServicoEmpresaDto, EmpresaIsMatriz), "COMBUSTÍVEL"));
            AdicionarAba(new EstoqueAbaViewModel(new EstoqueNormalViewModel(ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque, produtoServicoEmpresaDto.ProdutoServico.Tipo)));
        }

        public override TipoProdutoServico Tipo => TipoProdutoServico.Combustivel;
    }
}
