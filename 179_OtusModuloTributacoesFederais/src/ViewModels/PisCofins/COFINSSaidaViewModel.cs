/*
 * Edits the COFINS exit part of a PIS/COFINS taxation. It picks CSTs from the exit CST list view,
 * and on update writes its CST data into the parent DTO's COFINSSaida field.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class COFINSSaidaViewModel : PISCOFINSBaseViewModel
    {
        public COFINSSaidaViewModel(PISCOFINSDto dto)
            : base(dto, "CSTPISCOFINSSaidaListaView")
        {

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as TributacaoPisCofinsDto;
            if (dtoConvertido == null)
                return;
            dtoConvertido.COFINSSaida = CSTPISCOFINSViewModel.Dto();
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
