/*
 * Edits the COFINS entry part of a PIS/COFINS taxation. It picks CSTs from the entry CST list
 * view, and on update writes its CST data into the parent DTO's COFINSEntrada field.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class COFINSEntradaViewModel : PISCOFINSBaseViewModel
    {
        public COFINSEntradaViewModel(PISCOFINSDto dto)
            : base(dto, "CSTPISCOFINSEntradaListaView")
        {

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as TributacaoPisCofinsDto;
            if (dtoConvertido == null)
                return;
            dtoConvertido.COFINSEntrada = CSTPISCOFINSViewModel.Dto();
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
