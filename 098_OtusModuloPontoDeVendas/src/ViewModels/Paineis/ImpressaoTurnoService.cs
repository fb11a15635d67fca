/*
 * Prints shift closing reports on the fiscal emitter. The constructor builds a
 * GeradorImpressoTurnoService that uses non-fiscal comanda output when the roll is TMT20Comanda
 * and the emitter is not an ECF. ExecutarFechamentoTurno fetches conference, agreement-discount
 * and cancellation totals and prints them after the shift report as one gerencial report.
 * ObterRelatorioResumoFechamentoDeTurnoSintetico prints the synthetic summary instead. Both
 * methods block on remote calls.
 */
using System.Linq;
using System.Threading.Tasks;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class ImpressaoTurnoService
    {
        private readonly IEmissorService _emissorService;
        private readonly IWService _service;
        private readonly IGeradorImpressoTurnoService _geradorImpressoTurnoService;
        /// <summary>
        /// Holds the shift of the last call; each public method overwrites it before use.
        /// </summary>
        private TurnoDto _turnoDto;

        public ImpressaoTurnoService(IEmissorService emissorService, IWService service)
        {
            _emissorService = emissorService;
            _service = service;

            var imprimirComandaNaoFiscal = DadosSistema.TamanhoBobina == TamanhoBobina.TMT20Comanda && HelperObject.IsNot<IEcfService>(_emissorService);

            _geradorImpressoTurnoService = new GeradorImpressoTurnoService(imprimirComandaNaoFiscal);
        }

        public void ExecutarFechamentoTurno(TurnoDto turnoDto, string idTurnoFechado)
        {
            _turnoDto = turnoDto;

            // The conference is fetched by the closed-shift id, while both totals below use
            // _turnoDto.Id; .Result blocks the calling thread until the task ends.
            var conferenciaTurnoDto = _service.Canal<ITurnoRelatorioModuleService, Task<ConferenciaTurnoDto>>(x => x.ObterConferenciaTurno(idTurnoFechado)).Result;
            var totalConvenioTurnoDto = _service.Canal<ITurnoModuleService, TotalConvenioTurnoDto>(service => service.ObterTotalDescontoConvenioAplicadoNoTurno(_turnoDto.Id));
            var totalCanceladasTurnoDto = _service.Canal<ITurnoModuleService, TotalCanceladasTurnoDto>(service => service.ObterTotalCancelamentosNoTurno(_turnoDto.Id));

            // Enumerable.Concat puts the shift report lines before the conference lines, and the
            // ImprimirItensVendidosFechamentoTurno setting is passed to the conference report.
            _emissorService.ImprimirRelatorioGerencialFechamentoTurno(Enumerable.Concat(
                _geradorImpressoTurnoService.ObterRelatorioFechamentoDeTurno(_turnoDto),
                _geradorImpressoTurnoService.ObterRelatorioConferenciaFechamentoDeTurno(conferenciaTurnoDto, totalConvenioTurnoDto, totalCanceladasTurnoDto, DadosSistema.ConfiguracaoDto.Saida.ImprimirItensVendidosFechamentoTurno.Valor)));
        }

        public void ObterRelatorioResumoFechamentoDeTurnoSintetico(TurnoDto turnoDto, string idTurnoFechado, bool imprimirItens, bool imprimirMovimentacoesPrazo, bool imprimirLancamentosManuais)
        {
            _turnoDto = turnoDto;

            var conferenciaTurnoSinteticoDto = _service.Canal<ITurnoRelatorioModuleService, Task<ConferenciaTurnoSinteticoDto>>(x => x.ObterConferenciaTurnoSintetico(idTurnoFechado)).Result;
       
            // The three flags pass unchanged to the generator along with the synthetic conference.
            _emissorService.ImprimirRelatorioGerencialFechamentoTurno(_geradorImpressoTurnoService.ObterRelatorioResumoFechamentoDeTurno(_turnoDto, conferenciaTurnoSinteticoDto, imprimirItens, imprimirMovimentacoesPrazo, imprimirLancamentosManuais));
        }
    }
}
