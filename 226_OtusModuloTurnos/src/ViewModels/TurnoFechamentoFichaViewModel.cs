/*
 * Closes the current user's shift through a remote service and then offers to print its summary.
 * Persistir checks a close permission, sends the form as a TurnoDto, clears the user's open-shift
 * flag, runs the optional print step and passes the returned DTO to the navigation callback before
 * returning it.
 */
using System;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Turnos.Reports;
using Otus.Modulo.Turnos.ViewModels.Turnos;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoFechamentoFichaViewModel : FichaBasePersistir<TurnoDto, TurnoFechamentoViewModel>
    {
        private readonly IWService _service;

        public TurnoFechamentoFichaViewModel(IWService service) : base("Fechamento de Turno")
        {
            _service = service;
        }

        protected override async Task<TurnoDto> Persistir(IFormularioEntity formulario)
        {
            // A null permission result throws before any service call, so nothing is closed.
            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<Turno, PermitirFecharTurno>() == null)
            {
                throw new Exception("O turno não será fechado");
            }
            var dto = await _service.Canal<ITurnoModuleService, Task<TurnoDto>>(service => service.FecharTurnoAsync(formulario.ToDto<TurnoDto>()));
            // The flag is cleared only after the close call returns; if that call throws, the flag
            // stays set.
            DadosSistema.SetarTurnoAbertoDoUsuario(false);
            await ImprimirResumoTurno(dto);
            // This callback runs only after the print prompt and any preview have finished.
            SelecaoNavigateParameterCallBack?.CallBack(dto);

            return dto;
        }

        private async Task ImprimirResumoTurno(TurnoDto turnoDto)
        {
            // Any answer other than Yes skips fetching the report.
            if (DialogoFactory.MostrarDialogoSimNao("Turno fechado! Deseja imprimir o resumo do turno?") !=
                System.Windows.MessageBoxResult.Yes)
                return;

            // The report is looked up by the Id of the DTO the close call returned.
            var relatorio = await _service.Canal<ITurnoRelatorioModuleService, Task<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ResumoTurnoDto>>(
                service => service.ObterResumoTurno(turnoDto.Id));
            new ResumoTurno(relatorio).Processar().ShowPreviewDialog();
        }
    }
}
