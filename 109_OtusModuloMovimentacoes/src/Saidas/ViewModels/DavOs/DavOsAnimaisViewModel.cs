/*
 * Edits the animals attached to a movement as a list/detail pair, seeded at construction from the
 * movement's Animais. Saving, removing and DTO updates write the current list back to the
 * movement's Animais, and saving also gives any item that has no animal the first animal in the
 * list. An animal cannot be removed while any item of the movement refers to it, and validity
 * depends on whether items exist without animals.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Linq.Expressions;
using Otus.Infraestrutura.DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using Otus.Infraestrutura.ViewModels.Base;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsAnimaisViewModel : ViewModelDetalheBase<MovimentacaoAnimalDto, DavOsAnimaisListaManutencaoDetalheViewModel, DavOsAnimaisFichaManutencaoDetalheViewModel>
    {
        private readonly MovimentacaoDto _movimentacao;
        /// <summary>
        /// Search callback handed to every detail view model: it takes the search text, a callback
        /// receiving the chosen AnimalDto, and the selection parameter used for navigation.
        /// </summary>
        private readonly Action<string, Action<AnimalDto>, ISelecaoCommandParameter> _pesquisarAnimal;

        public DavOsAnimaisViewModel(MovimentacaoDto movimentacao, Action<string, Action<AnimalDto>, ISelecaoCommandParameter> pesquisarAnimal) : base(movimentacao.Animais.ToList())
        {
            _movimentacao = movimentacao;
            _pesquisarAnimal = pesquisarAnimal;
        }

        protected override void Gravar()
        {
            base.Gravar();
            // Runs after base.Gravar, so the movement receives the list as it stands once the base
            // save has run.
            _movimentacao.Animais = Dto;

            // garante que o ItemDto vai possuir o MovimentacaoAnimal mesmo
            // que nao tenha sido completado na grid/aplicado o filtro.
            foreach (ItemDto item in _movimentacao.Itens.Where(x => HelperObject.IsNull(x.MovimentacaoAnimal) ||
                                                                    HelperObject.IsExactlyObject<MovimentacaoAnimalDtoNull>(
                                                                        x.MovimentacaoAnimal)))
                item.MovimentacaoAnimal = _movimentacao.Animais.FirstOrDefault();
        }

        protected override bool PodeRemover(object item)
        {
            var ficha = item as DavOsAnimaisFichaManutencaoDetalheViewModel;
            // Blocks removal while any item's MovimentacaoAnimal has the same AnimalReferencia as
            // the detail being removed; the base check must also pass.
            return !_movimentacao.Itens.Any(x => x.MovimentacaoAnimal.AnimalReferencia.Equals(ficha.AnimalReferencia)) && base.PodeRemover(item);
        }

        protected override void Remover(object item)
        {
            base.Remover(item);
            // Rebuilds the movement's Animais from the remaining list items, so the movement stays
            // in step with the grid after each removal.
            _movimentacao.Animais = ListaDetalheViewModel.Itens.Select(x => x.Dto);
        }

        protected override DavOsAnimaisFichaManutencaoDetalheViewModel Instanciar(MovimentacaoAnimalDto dto)
        {
            // Each detail shares the search callback and the movement, and is projected before it
            // is returned.
            var viewModel = new DavOsAnimaisFichaManutencaoDetalheViewModel(dto, _pesquisarAnimal, _movimentacao);
            viewModel.ProjectedAsViewModel();
            return viewModel;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;
            // A null DTO, or one that is not a MovimentacaoDto, returns here without calling the
            // base.
            if (movimentacaoDto.IsNull())
                return;

            movimentacaoDto.Animais = ListaDetalheViewModel.Dtos;
            base.AtualizarDto(ref movimentacaoDto);
        }

        public override bool Valido
        {
            get
            {
                // caso nao exista lancamento de itens sera valido
                // caso nao exista nenhum registro de animal nao sera valido
                return (!_movimentacao.Itens.Any() || ListaDetalheViewModel.Itens.Any()) && IsLista;
            }
        }
    }
}
