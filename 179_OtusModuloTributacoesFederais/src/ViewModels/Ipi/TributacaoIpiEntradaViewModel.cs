/*
 * Entrada section of the IPI record. It opens the entrada CST list and writes its child's DTO into
 * IPIEntrada.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Adapter;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiEntradaViewModel : TributacaoIpiBaseViewModel
    {
        public TributacaoIpiEntradaViewModel(IPIDto dto) : base(dto)
        {
        }

        protected override string CSTIPIView
        {
      
            get { return "CSTIPIEntradaListaView"; }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any target that is not a TributacaoIpiDto is ignored entirely, and the base update
            // is skipped too.
            var tributacaoIpiDto = dto as TributacaoIpiDto;
            if(tributacaoIpiDto == null) return;

            tributacaoIpiDto.IPIEntrada = IPIViewModel.Dto();
            base.AtualizarDto(ref tributacaoIpiDto);
        }
    }
}
