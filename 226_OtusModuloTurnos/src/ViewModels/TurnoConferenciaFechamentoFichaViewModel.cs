/*
 * Confirms the check of a shift's closing. Persistir first verifies the user's right to check
 * shifts, then sends the form's TurnoDto to the shift service. It then offers to print a summary
 * report and finally passes the service's returned DTO to the selection callback. The base
 * FichaBasePersistir is typed to TurnoConferenciaFechamentoViewModel, and the constructor gives it
 * the screen title.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Turnos.Reports;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoConferenciaFechamentoFichaViewModel
        : FichaBasePersistir<TurnoDto, TurnoConferenciaFechamentoViewModel>
    {
        private readonly IWService _service;

        public TurnoConferenciaFechamentoFichaViewModel(IWService service)
            : base("Conferência do fechamento de Turno")
        {
            _service = service;
        }

        protected override async Task<TurnoDto> Persistir(IFormularioEntity formulario)
        {
            // A null permission result throws before any service call, so nothing is sent to the
            // server.
            if (DadosSistema.AutenticacaoService
                    .Instancia
                    .VerificarPermissao<Turno, PermitirConferirTurno>() == null)
                throw new Exception(
                    "O turno não será conferido"
                );

            // From here on, the DTO returned by the service is used for the report, the callback
            // and the return value, not the form's DTO.
            var dto = await _service.Canal(
                (
                    ITurnoModuleService service
                ) => service.ConferirTurnoAsync(formulario.ToDto<TurnoDto>())
            );

            // Awaited before the callback, so the caller is notified only after the user answers
            // the prompt and closes any preview.
            await ImprimirResumoTurno(dto);
            
            SelecaoNavigateParameterCallBack?.CallBack.Invoke(dto);

            return dto;
        }

        private async Task ImprimirResumoTurno(TurnoDto turnoDto)
        {
            var resultado = DialogoFactory.MostrarDialogoSimNao("Turno conferido! Deseja imprimir o resumo do turno?");
            
            // Any answer other than Yes skips printing and returns at once.
            if (resultado != MessageBoxResult.Yes)
                return;
            
            // The summary is fetched from the report service by the checked shift's Id, then
            // processed and shown in a modal print preview.
            var dto = await _service.Canal((ITurnoRelatorioModuleService service) 
                => service.ObterResumoConferenciaTurno(turnoDto.Id));
            
            new ResumoConferenciaTurno(dto).Processar().ShowPreviewDialog();
        }
    }
}
