/*
 * Sets up the composition product type with component, price and stock tabs. The price tab reads
 * the current components from the composition view model through ObterComponentes. The stock DTO
 * is resolved and adjusted first, because both the stock tab and the component edit rule depend on
 * it.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using Otus.Modulo.ProdutosServicos.ViewModels.Composicoes;
using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public class Composicao : TipoProduto
    {
        private readonly ComposicaoViewModel _composicaoViewModel;

        public Composicao(ProdutoServicoEmpresaDto produtoServicoEmpresaDto,
            bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
            : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            // An EstoqueDtoNull placeholder is replaced by a new EstoqueDto, so the later lines
            // set flags and read Quantidade on a real object.
            var estoqueDto = ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque is EstoqueDtoNull ? new EstoqueDto() : ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque;

            // Initial stock entry is turned off for a product that has not been saved yet or that
            // already has components.
            if (ProdutoServicoEmpresaDto.IsTransient() || ProdutoServicoEmpresaDto.ProdutoServico.Produto.Componentes.Any())
                estoqueDto.PodeAdicionarEstoqueInicial = false;

            // Unsaved products get EstoqueNormalViewModel, and saved ones get EstoqueViewModel.
            var estoqueBaseViewModel = ProdutoServicoEmpresaDto.IsTransient()
                ? (EstoqueBaseViewModel)new EstoqueNormalViewModel(estoqueDto,produtoServicoEmpresaDto.ProdutoServico.Tipo)
                : new EstoqueViewModel(estoqueDto, produtoServicoEmpresaDto.ProdutoServico.Tipo);

            // The list itself is copied, not the DTO's collection. The flag passed is true only at
            // the head office while stock quantity is zero, so a quantity of 5 makes it false.
            _composicaoViewModel = new ComposicaoViewModel(new List<ComponenteDto>(ProdutoServicoEmpresaDto.ProdutoServico.Produto.Componentes), EmpresaIsMatriz && estoqueDto.Quantidade == 0);

            AdicionarAba(new ComposicaoAbaViewModel(_composicaoViewModel));
            AdicionarAba(new PrecoAbaViewModel(new PrecoProdutoViewModel(ProdutoServicoEmpresaDto, ObterComponentes, EmpresaIsMatriz)));
            AdicionarAba(new EstoqueAbaViewModel(estoqueBaseViewModel));
        }

        /// <summary>
        /// Returns an empty sequence when the composition view model or its Dto is null, so the
        /// price tab never gets null.
        /// </summary>
        private IEnumerable<ComponenteDto> ObterComponentes() => _composicaoViewModel?.Dto ?? Enumerable.Empty<ComponenteDto>();

        public override TipoProdutoServico Tipo => TipoProdutoServico.Composicao;
    }
}
