/*
 * Edits the automated reserved-quantity adjustment: an on/off flag and three daily times. The
 * constructor gives each time a default, ProjectedAsViewModel replaces those defaults with the
 * DTO's RotinaAutomatizada values after the base projection, and AtualizarDto copies them back
 * before the base update.
 */
namespace Servidor.Modulo.Configuracoes.ViewModels
{
    using System;

    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class RotinasAutomatizadasViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        public RotinasAutomatizadasViewModel(ConfiguracaoServidorDto dto) : base(dto)
        {
            // The default is 01:00:00 on the current date. For example, a view model constructed
            // at 15:30 on any day starts at 01:00 that day. The default persists only if
            // ProjectedAsViewModel is never called.
            HorarioAjustarQuantidadeReservada = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 1, 0, 0);
            SegundoHorarioAjustarQuantidadeReservada = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 1, 0, 0);
            TerceiroHorarioAjustarQuantidadeReservada = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 1, 0, 0);
        }

        public bool ExecutarAjustarQuantidadeReservada
        {
            get { return GetProperty(() => ExecutarAjustarQuantidadeReservada); }
            set { SetProperty(() => ExecutarAjustarQuantidadeReservada, value); }
        }

        public DateTime HorarioAjustarQuantidadeReservada
        {
            get { return GetProperty(() => HorarioAjustarQuantidadeReservada); }
            set { SetProperty(() => HorarioAjustarQuantidadeReservada, value); }
        }

        public DateTime SegundoHorarioAjustarQuantidadeReservada
        {
            get { return GetProperty(() => SegundoHorarioAjustarQuantidadeReservada); }
            set { SetProperty(() => SegundoHorarioAjustarQuantidadeReservada, value); }
        }

        public DateTime TerceiroHorarioAjustarQuantidadeReservada
        {
            get { return GetProperty(() => TerceiroHorarioAjustarQuantidadeReservada); }
            set { SetProperty(() => TerceiroHorarioAjustarQuantidadeReservada, value); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Dto.RotinaAutomatizada must be non-null, since all four values are read from it.
            ExecutarAjustarQuantidadeReservada = Dto.RotinaAutomatizada.ExecutarAjustarQuantidadeReservada;
            HorarioAjustarQuantidadeReservada = Dto.RotinaAutomatizada.HorarioAjustarQuantidadeReservada;
            SegundoHorarioAjustarQuantidadeReservada = Dto.RotinaAutomatizada.SegundoHorarioAjustarQuantidadeReservada;
            TerceiroHorarioAjustarQuantidadeReservada = Dto.RotinaAutomatizada.TerceiroHorarioAjustarQuantidadeReservada;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracaoServidorDto = dto as ConfiguracaoServidorDto;

            // For any other DTO type nothing is written and the base update is skipped as well.
            if (configuracaoServidorDto == null)
                return;

            configuracaoServidorDto.RotinaAutomatizada.ExecutarAjustarQuantidadeReservada = ExecutarAjustarQuantidadeReservada;
            configuracaoServidorDto.RotinaAutomatizada.HorarioAjustarQuantidadeReservada = HorarioAjustarQuantidadeReservada;
            configuracaoServidorDto.RotinaAutomatizada.SegundoHorarioAjustarQuantidadeReservada = SegundoHorarioAjustarQuantidadeReservada;
            configuracaoServidorDto.RotinaAutomatizada.TerceiroHorarioAjustarQuantidadeReservada = TerceiroHorarioAjustarQuantidadeReservada;
            // Runs after the routine fields are set, so the base sees the updated DTO.
            base.AtualizarDto(ref dto);
        }
    }
}
