/*
 * Lets an item choose which animal of a movement it refers to. ProjectedAsViewModel fills a
 * selectable list with the movement's animals and selects the item's current animal, or the first
 * one. AtualizarDto writes the selected animal back into an item DTO. Animais is only assigned in
 * ProjectedAsViewModel, and AtualizarDto and Dispose use it without a null check.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens
{
    public class DadosAnimalViewModel : ViewModelDtoBase<ItemDto>
    {
        private readonly MovimentacaoDto _movimentacao;

        public DadosAnimalViewModel(ItemDto dto, MovimentacaoDto movimentacao)
            : base(dto)
        {
            _movimentacao = movimentacao;
        }

        #region Propriedades

        public Lista<MovimentacaoAnimalDto> Animais
        {
            get { return GetProperty(() => Animais); }
            set { SetProperty(() => Animais, value); }
        }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            Animais = new Lista<MovimentacaoAnimalDto>();
            Animais.Adicionar(_movimentacao.Animais);

            // Matching uses the AnimalReferencia string; an empty reference means no animal is
            // chosen yet, so the first one is preselected.
            if (!string.IsNullOrEmpty(Dto.MovimentacaoAnimal.AnimalReferencia))
                Animais.Posicionar(x => x.AnimalReferencia == Dto.MovimentacaoAnimal.AnimalReferencia);
            else
                Animais.PosicionarNoPrimeiro();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;

            // A DTO of any other type is ignored.
            if (HelperObject.IsNull(itemDto)) return;

            // With no selection, the item keeps the MovimentacaoAnimal it already had.
            if (Animais.PossuiItemSelecionado)
                itemDto.MovimentacaoAnimal = Animais.ItemSelecionado;
        }

        public override void Dispose()
        {
            Animais.Dispose();

            base.Dispose();
        }

        #endregion Métodos
    }
}
