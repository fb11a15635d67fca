/*
 * Remessa saída section. It opens the saída CST list, titles its tab "IPI Remessa Saída", and
 * stores its child's DTO in IPIRemessaSaida.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Adapter;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiRemessaSaidaViewModel : TributacaoIpiRemessaViewModel
    {
        public TributacaoIpiRemessaSaidaViewModel(IPIDto dto) : base(dto)
        {
        }

        protected override string CSTIPIView
        {
            get { return "CSTIPISaidaListaView"; }
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacaoIpiDto = dto as TributacaoIpiDto;
            if (tributacaoIpiDto == null) return;

            // When no child was built, as happens for an IPIDtoNull section that skipped
            // projection, an IPIDtoNull is stored instead.
            tributacaoIpiDto.IPIRemessaSaida = IPIViewModel?.Dto() ?? new IPIDtoNull();
            base.AtualizarDto(ref tributacaoIpiDto);
        }


        public override string Titulo
        {
            get { return "IPI Remessa Saída"; }
        }
    }
}
