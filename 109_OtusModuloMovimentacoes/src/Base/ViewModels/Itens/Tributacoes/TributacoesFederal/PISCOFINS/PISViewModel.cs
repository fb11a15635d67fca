/*
 * Writes PIS back to an item. A new PISCOFINSDto is filled by the CST view model through the base
 * class, then assigned to ItemDto.Pis, replacing the previous object. Input that is not an ItemDto
 * is ignored.
 */
#region

using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public abstract class PisViewModel : PISCOFINSViewModel
    {
        protected PisViewModel(ItemDto dto) : base(dto)
        {}

        public override void AtualizarDto<T>(ref T dto)
        {
            var value = dto as ItemDto;

            if (HelperObject.IsNull(value))
            {
                return;
            }

            var pis = new PISCOFINSDto();
            base.AtualizarDto(ref pis);
            value.Pis = pis;
        }
    }
}
