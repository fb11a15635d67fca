/*
 * Tax view model used for every Simples Nacional issuer; it always passes code 90 to the base and
 * marks the DTO's tax as Simples Nacional.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
    public class ImpostoSimplesNacionalViewModel : ImpostoViewModel
    {
        public ImpostoSimplesNacionalViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto, 90)
        {

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The base writes its values first, and the flag is set afterwards so nothing written
            // later can clear it.
            base.AtualizarDto(ref dto);

            (dto as ConhecimentoTransporteEletronicoDto).Imposto.IsSimplesNacional = true;
        }
    }
}
