/*
 * Edits the objects attached to a movement and keeps the movement's items consistent with them.
 * The base receives a list built from movimentacao.Objetos, and each form is created with the
 * search callback and the same movement. Saving writes the edited DTOs back and points items
 * without an object at the first one. Removal is blocked while an item still uses the object, and
 * afterwards the remaining DTOs are republished to the movement.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsObjetosViewModel : ViewModelDetalheBase<MovimentacaoObjetoDto, DavOsObjetosListaManutencaoDetalheViewModel, DavOsObjetosFichaManutencaoDetalheViewModel>
    {
        private readonly MovimentacaoDto _movimentacao;
        private readonly Action<string, Action<ObjetoDto>, ISelecaoCommandParameter> _pesquisarObjeto;

        public DavOsObjetosViewModel(MovimentacaoDto movimentacao, Action<string, Action<ObjetoDto>, ISelecaoCommandParameter> pesquisarObjeto)
            : base(movimentacao.Objetos.ToList())
        {
            _movimentacao = movimentacao;
            _pesquisarObjeto = pesquisarObjeto;
        }

        protected override void Gravar()
        {
            base.Gravar();

            _movimentacao.Objetos = Dto;

            // Items with a null object, or exactly the null-object type, get the first object,
            // which is null when Objetos is empty.
            foreach (var item in _movimentacao.Itens.Where(x => x.MovimentacaoObjeto.IsNull() || HelperObject.IsExactlyObject<MovimentacaoObjetoDtoNull>(x.MovimentacaoObjeto)))
            {
                item.MovimentacaoObjeto = _movimentacao.Objetos.FirstOrDefault();
            }
        }

        protected override bool PodeRemover(object item)
        {
            var ficha = item as DavOsObjetosFichaManutencaoDetalheViewModel;

            // Removal is refused while any item's object has the same Id as this form's object;
            // only otherwise is the base check consulted.
            return !_movimentacao.Itens.Any(x => x.MovimentacaoObjeto.Objeto.Id.Equals(ficha.Objeto.Id)) && base.PodeRemover(item);
        }

        protected override void Remover(object item)
        {
            base.Remover(item);

            // Each remaining form's chosen object and custom data are copied into its DTO, so the
            // republished collection carries the current edits.
            foreach (var subViewModel in ListaDetalheViewModel.Itens)
            {
                subViewModel.Dto.Objeto = subViewModel.Objeto;
                subViewModel.Dto.Personalizado = subViewModel.PersonalizadoDto;
            }

            _movimentacao.Objetos = ListaDetalheViewModel.Itens.Select(x => x.Dto);
        }

        protected override DavOsObjetosFichaManutencaoDetalheViewModel Instanciar(MovimentacaoObjetoDto dto)
        {
            var instanciar = new DavOsObjetosFichaManutencaoDetalheViewModel(dto, _pesquisarObjeto, _movimentacao);
            instanciar.ProjectedAsViewModel();

            return instanciar;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // DTOs that are not a MovimentacaoDto yield null here and are left untouched.
            var movimentacao = dto as MovimentacaoDto;
            if (movimentacao.IsNull())
                return;

            movimentacao.Objetos = ListaDetalheViewModel.Dtos;

            base.AtualizarDto(ref movimentacao);
        }

        public override bool Valido
        {
            get
            {
                // With 3 items and an empty object list this is false; with no items it depends
                // only on IsLista.
                return (!_movimentacao.Itens.Any() || ListaDetalheViewModel.Itens.Any()) && IsLista;
            }
        }
    }
}
