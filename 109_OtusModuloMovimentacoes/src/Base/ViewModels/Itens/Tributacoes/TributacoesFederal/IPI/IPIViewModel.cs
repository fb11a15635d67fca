/*
 * Base for the item-level IPI view models. Subclasses create the code view model in
 * ProjectedAsViewModel before calling this base. On write-back, this class builds a fresh IPI
 * record from that view model and attaches it to the item.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public abstract class IPIViewModel : ViewModelDtoBase<ItemDto>
    {
        protected IPIViewModel(ItemDto dto): 
            base(dto) {}

        public CSTIPIViewModel IpiViewModel
        {
            get { return GetProperty(() => IpiViewModel); }
            set { SetProperty(() => IpiViewModel, value); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;
            if (HelperObject.IsNull(itemDto))
                return;

            // A new record rather than the item's existing one, so only values written by the code
            // view model and its child end up on the item.
            var ipiDto = new IPIDto();
            IpiViewModel.AtualizarDto(ref ipiDto);
            itemDto.Ipi = ipiDto;
        }

        public override void ProjectedAsViewModel()
        {
            // Throws NullReferenceException if a subclass has not assigned IpiViewModel first.
            IpiViewModel.ProjectedAsViewModel();
        }
    }
}
