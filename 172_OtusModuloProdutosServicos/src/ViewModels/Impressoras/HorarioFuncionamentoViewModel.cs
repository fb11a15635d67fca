/*
 * Edits an ImpressoraDto's weekly opening hours as seven DiaFuncionamentoViewModel rows.
 * ProjectedAsViewModel must run first to build the rows from the DTO. AtualizarDto then validates
 * the rows and replaces the target's list with only the days that are configured.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
    public class HorarioFuncionamentoViewModel : ViewModelDtoBase<ImpressoraDto>
    {
        public HorarioFuncionamentoViewModel(ImpressoraDto dto)
            : base(dto)
        {

        }

        /// <summary>
        /// Sets the display order, Monday through Sunday, with one row per day.
        /// </summary>
        private static readonly DayOfWeek[] Dias = new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };

        public string AvisoMobile
        {
            get { return "* Esta configuração afeta apenas os aplicativos mobile."; }
        }

        public IEnumerable<DiaFuncionamentoViewModel> DiasFuncionamento
        {
            get { return GetProperty(() => DiasFuncionamento); }
            set { SetProperty(() => DiasFuncionamento, value); }
        }

        public override void ProjectedAsViewModel()
        {
            List<DiaFuncionamentoDto> diasFuncionamento = Dto.DiasFuncionamento.ToListEmptyWhenNull();
            List<DiaFuncionamentoViewModel> diasFuncionamentoViewModels = new List<DiaFuncionamentoViewModel>();

            foreach (var dia in Dias)
            {
                // If the DTO lists the same day twice, only the first entry is used, and saving
                // later writes back one entry per day.
                DiaFuncionamentoDto dtoExistente = diasFuncionamento.FirstOrDefault(x => x.DiaSemana == dia);

                // A day missing from the DTO gets an empty DTO, so every day still shows a row
                // with both times unset.
                if (dtoExistente == null)
                {
                    dtoExistente = new DiaFuncionamentoDto();
                    dtoExistente.DiaSemana = dia;
                }

                DiaFuncionamentoViewModel viewModel = new DiaFuncionamentoViewModel(dtoExistente);
                // Each row projects itself here, so its times are parsed before the list is
                // exposed.
                viewModel.ProjectedAsViewModel();
                diasFuncionamentoViewModels.Add(viewModel);
            }

            DiasFuncionamento = diasFuncionamentoViewModels;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var target = dto as ImpressoraDto;

            if (target == null) { return; }

            // Checked before target is changed, so a half-filled day leaves the DTO untouched and
            // aborts with a message such as "Segunda-Feira: informe a abertura e o fechamento.".
            var diaInvalido = DiasFuncionamento.FirstOrDefault(x => x.Incompleto);

            if (diaInvalido != null)
            {
                throw new Exception(string.Format("{0}: informe a abertura e o fechamento.", diaInvalido.DiaSemana));
            }

            // Rows with neither time set are dropped. ObterDto writes the formatted times into
            // each kept row's DTO before it is collected.
            target.DiasFuncionamento = DiasFuncionamento.Where(x => x.Configurado).Select(x => x.ObterDto()).ToListEmptyWhenNull();

            base.AtualizarDto(ref target);
        }
    }
}
