/*
 * Defines the assembly option. It wraps a MontarComposicao view model and, for administrators, a
 * lot entry view model. PreencherDto writes the quantity to assemble into the product's stock.
 * When a lot is being added, it sends a lot stock DTO holding one new lot.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public class Montagem : TipoManutencao
    {
        public Montagem(ComposicaoMontagemDto dto) : base(dto)
        {
            ViewModel = new MontarComposicao();
            // Lot entry exists only for the two administrator roles, and only when the stock
            // allows initial stock or is already lot-based.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
            {
                if (Dto.Composicao.ProdutoEmpresa.Estoque.PodeAdicionarEstoqueInicial || Dto.Composicao.ProdutoEmpresa.Estoque.Is<EstoqueLoteDto>())
                {
                    ViewModelLote = new LoteViewModel(dto);

                    ViewModelLote.ProjectedAsViewModel();
                }
            }
        }

        public override string Descricao
        {
            get { return "Montar"; }
        }

        public override int Codigo
        {
            get { return 1; }
        }

        public override ManutencaoViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override void PreencherDto(ComposicaoMontagemDto montagem)
        {
            var estoqueDto = Dto.Composicao.ProdutoEmpresa.Estoque;

            // This writes into the composed product's own stock object, since estoqueDto still
            // refers to it.
            estoqueDto.Quantidade = ViewModel.QuantidadeAAlterar;

            ViewModelLote.ToDo<LoteViewModel>(loteViewModel =>
            {
                // When AdicionarLote is off, the plain stock DTO goes through unchanged.
                if (loteViewModel.AdicionarLote)
                {
                    var loteDto = loteViewModel.ObterDto(ViewModel.QuantidadeAAlterar);

                    // The lot stock reuses the existing stock Id and lists only the lot built from
                    // the entered number and dates.
                    var dto = new EstoqueLoteDto
                    {
                        Id = estoqueDto.Id,
                        Lotes = new List<LoteDto>
                        {
                            loteDto
                        }
                    };

                    estoqueDto = dto;
                }
            });

            // montagem.Estoque gets the lot DTO if one was built; otherwise it gets the product's
            // stock.
            montagem.Estoque = estoqueDto;
        }
    }
}
