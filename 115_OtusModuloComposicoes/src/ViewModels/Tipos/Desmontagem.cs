/*
 * Defines the disassembly option. It wraps a DesmontarComposicao view model and, for lot-based
 * stock, a list of lots to pick from. PreencherDto writes the quantity to disassemble into the
 * composed product's stock. When a lot is picked, it sends a lot stock DTO that holds just that
 * lot.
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
    public class Desmontagem : TipoManutencao
    {
        public Desmontagem(ComposicaoMontagemDto dto) : base(dto)
        {
            ViewModel = new DesmontarComposicao();

            // The lot list is built only when the product's stock is lot-based and the user has
            // one of the two administrator roles; otherwise ViewModelLote stays unset.
            if (Dto.Composicao.ProdutoEmpresa.Estoque.Is<EstoqueLoteDto>() && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
            {
                var estoqueLote = Dto.Composicao.ProdutoEmpresa.Estoque as EstoqueLoteDto;

                ViewModelLote = new LoteListaViewModel(estoqueLote.Lotes);

                ViewModelLote.ProjectedAsViewModel();
            }
        }

        public override string Descricao
        {
            get { return "Desmontar"; }
        }

        public override int Codigo
        {
            get { return 2; }
        }

        public override ManutencaoViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override void PreencherDto(ComposicaoMontagemDto montagem)
        {
            var estoqueDto = Dto.Composicao.ProdutoEmpresa.Estoque;

            // estoqueDto still points at the composed product's own stock object, so this
            // assignment changes that object in place.
            estoqueDto.Quantidade = ViewModel.QuantidadeAAlterar;

            ViewModelLote.ToDo<LoteListaViewModel>(loteListaViewModel =>
            {
                var loteDto = loteListaViewModel.Lotes.ItemSelecionado;

                // This overwrites the quantity on the selected LoteDto, which is the same object
                // held in the product's lot list.
                loteDto.Estoque.Quantidade = ViewModel.QuantidadeAAlterar;

                // The new lot stock keeps the original stock Id, and its list holds only the
                // selected lot.
                var estoqueLoteDto = new EstoqueLoteDto
                {
                    Id = estoqueDto.Id,
                    Lotes = new List<LoteDto>
                    {
                        loteDto
                    }
                };

                // Only the local is replaced, so montagem.Estoque receives the lot DTO while
                // Dto.Composicao keeps its original stock object.
                estoqueDto = estoqueLoteDto;
            });

            montagem.Estoque = estoqueDto;
        }
    }
}
