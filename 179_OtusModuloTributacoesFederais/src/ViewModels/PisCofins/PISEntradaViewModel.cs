/*
 * Edits the PIS entry part of a PIS/COFINS taxation. It picks CSTs from the entry CST list view,
 * and on update writes its CST data into the parent DTO's PISEntrada field.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class PISEntradaViewModel : PISCOFINSBaseViewModel
    {
        public PISEntradaViewModel(PISCOFINSDto dto)
            : base(dto, "CSTPISCOFINSEntradaListaView")
        {

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as TributacaoPisCofinsDto;
            if (dtoConvertido == null)
                return;
            dtoConvertido.PISEntrada = CSTPISCOFINSViewModel.Dto();
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
