/*
 * Item-level IPI view model for the entry movement types. It wraps the item's IPI record in
 * CSTIPIEntradaViewModel. When writing back, it replaces the item's IPI with an IPIDtoNull
 * whenever the selected code is a CSTIPIDtoNull.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class IPIEntradaViewModel : IPIViewModel
    {
        public IPIEntradaViewModel(ItemDto dto) : 
            base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            // Must be assigned before the base call, because the base projects IpiViewModel.
            IpiViewModel = new CSTIPIEntradaViewModel(Dto.Ipi);
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;
            // If the target is not an ItemDto, control goes to the base method, which itself
            // returns without changes.
            if (HelperObject.IsNotNull(itemDto) && HelperObject.Is<CSTIPIDtoNull>(IpiViewModel.Cst))
            {
                itemDto.Ipi = new IPIDtoNull();
            }
            else
            {
                base.AtualizarDto(ref dto);
            }
        }
    }
}
