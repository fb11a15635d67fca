/*
 * Saída section of the IPI record. It opens the saída CST list and writes its child's DTO into
 * IPISaida.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Adapter;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiSaidaViewModel : TributacaoIpiBaseViewModel
    {
        public TributacaoIpiSaidaViewModel(IPIDto dto) : base(dto)
        {
        }

        protected override string CSTIPIView
        {
            get { return "CSTIPISaidaListaView"; }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Targets of any other type are skipped, and the base update is skipped with them.
            var tributacaoIpiDto = dto as TributacaoIpiDto;
            if(tributacaoIpiDto == null) return;

            tributacaoIpiDto.IPISaida = IPIViewModel.Dto();
            base.AtualizarDto(ref tributacaoIpiDto);
        }
    }
}
