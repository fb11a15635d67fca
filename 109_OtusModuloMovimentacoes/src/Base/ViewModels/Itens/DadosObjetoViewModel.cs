/*
 * Lets an item choose which object of a movement it refers to. ProjectedAsViewModel fills a
 * selectable list with the movement's objects and selects the item's current object, or the first
 * one. AtualizarDto copies the selected object into an item DTO. Objetos is only assigned in
 * ProjectedAsViewModel, and AtualizarDto and Dispose use it without a null check.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens
{
    public class DadosObjetoViewModel : ViewModelDtoBase<ItemDto>
    {
        private readonly MovimentacaoDto _movimentacao;

        public DadosObjetoViewModel(ItemDto dto, MovimentacaoDto movimentacao)
            : base(dto)
        {
            _movimentacao = movimentacao;
        }

        #region Propriedades

        public Lista<MovimentacaoObjetoDto> Objetos
        {
            get { return GetProperty(() => Objetos); }
            set { SetProperty(() => Objetos, value); }
        }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            Objetos = new Lista<MovimentacaoObjetoDto>();
            Objetos.Adicionar(_movimentacao.Objetos);

            // Objects are matched by Objeto.Id; an empty id falls back to the first object in the
            // list.
            if (!string.IsNullOrEmpty(Dto.MovimentacaoObjeto.Objeto.Id))
                Objetos.Posicionar(x => x.Objeto.Id == Dto.MovimentacaoObjeto.Objeto.Id);
            else
                Objetos.PosicionarNoPrimeiro();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;

            if (HelperObject.IsNull(itemDto)) return;

            // With nothing selected, the item keeps its previous MovimentacaoObjeto.
            if (Objetos.PossuiItemSelecionado)
                itemDto.MovimentacaoObjeto = Objetos.ItemSelecionado;
        }

        public override void Dispose()
        {
            Objetos.Dispose();

            base.Dispose();
        }

        #endregion Métodos
    }
}
