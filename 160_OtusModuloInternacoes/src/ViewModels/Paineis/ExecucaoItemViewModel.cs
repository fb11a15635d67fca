/*
 * Wraps one execution dto for editing. It tracks whether the execution was carried out and when,
 * and writes both values back through ObterDto.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class ExecucaoItemViewModel : BindableBase
    {
        public ExecucaoItemViewModel(ExecucaoDto execucaoDto)
        {
            ExecucaoDto = execucaoDto;
            Realizado = execucaoDto.Realizado;
            // The date field stays editable only for executions that were not yet carried out when
            // loaded.
            DataHoraRealizadoIsEnabled = !Realizado;

            // Assigned after Realizado because setting Realizado to true on the line above stamps
            // the current time. This line then restores the stored time.
            DataHoraExecucao = execucaoDto.DataHoraExecucao;
        }

        public bool Realizado
        {
            get { return GetProperty(() => Realizado); }
            set
            {
                SetProperty(() => Realizado, value, () =>
                {
                    // Unchecking leaves the recorded time unchanged. Checking stamps the current
                    // time and toggles the focus flag, so bindings are notified on every check.
                    if (value == false)
                    {
                        return;
                    }

                    DataHoraExecucao = DateTime.Now;

                    FocoNaDataHoraExecucao = !FocoNaDataHoraExecucao;
                });
            }
        }

        public bool DataHoraRealizadoIsEnabled { get; set; }

        public bool FocoNaDataHoraExecucao
        {
            get { return GetProperty(() => FocoNaDataHoraExecucao); }
            set { SetProperty(() => FocoNaDataHoraExecucao, value); }
        }

        public bool FocoNoRealizado
        {
            get { return GetProperty(() => FocoNoRealizado); }
            set { SetProperty(() => FocoNoRealizado, value); }
        }

        public DateTime DataHoraExecucao
        {
            get { return GetProperty(() => DataHoraExecucao); }
            set { SetProperty(() => DataHoraExecucao, value); }
        }

        public ExecucaoDto ExecucaoDto { get; }

        public ExecucaoDto ObterDto()
        {
            // Copies the edited Realizado and DataHoraExecucao values onto the dto taken from
            // ExecucaoDto and returns it.
            var dto = ExecucaoDto;

            dto.Realizado = Realizado;
            dto.DataHoraExecucao = DataHoraExecucao;

            return dto;
        }
    }
}
