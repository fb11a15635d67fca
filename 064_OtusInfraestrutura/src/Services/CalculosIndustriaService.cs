/*
 * Builds three chained cost calculations from one simulator DTO: direct labour, then indirect
 * cost, then the overall cost simulation. Callers start with Criar and then call ComParametros,
 * which stores the DTO and returns a fresh instance whose constructor runs the calculations. The
 * instance returned by Criar keeps all three properties null. Each later calculation reads results
 * from earlier ones, so the constructor's order matters, and all three receive the same configured
 * decimal-places setting.
 */
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Infraestrutura.Services
{
    public class CalculosIndustriaService
    {
        private SimuladorCustoDto _parametros;

        /// <summary>
        /// Leaves all three calculation properties null; it exists only so Criar can hand out an
        /// object on which ComParametros is called.
        /// </summary>
        private CalculosIndustriaService()
        {

        }

        private CalculosIndustriaService(SimuladorCustoDto parametros)
        {
            // Must be built first, because its TotalHorasProdutivas is an input to both later
            // calculations.
            CalculoMaoObraDireta = new CalculoMaoObraDireta(parametros.MaoObra.Hora,
                                                            parametros.MaoObra.Minuto,
                                                            parametros.MaoObra.DiasDescansoRemunerado,
                                                            parametros.MaoObra.PercentualHorasImprodutivas,
                                                            parametros.NumeroColaboradoresProducao,
                                                            parametros.EncargoSocial.TotalEncargosProducao,
                                                            parametros.SalarioProducao,
                                                            ConfiguracaoDto.Geral.CasasDecimaisValorUnitario.Valor);

            // Built before the simulator, because its per-hour and total indirect costs are inputs
            // there.
            CalculoCustoIndireto = new CalculoCustoIndireto(parametros.EncargoSocial.TotalEncargosAdministrativo,
                                                            parametros.SalarioAdministrativo,
                                                            parametros.CustoIndireto.TotalIncidencias,
                                                            CalculoMaoObraDireta.TotalHorasProdutivas,
                                                            ConfiguracaoDto.Geral.CasasDecimaisValorUnitario.Valor);

            // Takes the labour cost per hour and salary-plus-charges total from the direct-labour
            // result, alongside the DTO's own figures.
            CalculoSimuladorCusto = new CalculoSimuladorCusto(parametros.OutrosCustos,
                                                              parametros.PrevisaoProducao,
                                                              parametros.ValorCustoMateriaPrima,
                                                              parametros.TempoProducao,
                                                              parametros.CustoTotalIncidencias,
                                                              parametros.PercentualLucroLiquidoDesejado,
                                                              CalculoMaoObraDireta.TotalHorasProdutivas,
                                                              CalculoMaoObraDireta.ValorCustoMaoObraHora,
                                                              CalculoMaoObraDireta.ValorTotalSalarioEncargosProducao,
                                                              CalculoCustoIndireto.ValorCustoIndiretoHora,
                                                              CalculoCustoIndireto.TotalCustoIndireto,
                                                              ConfiguracaoDto.Geral.CasasDecimaisValorUnitario.Valor);
        }

        public CalculoMaoObraDireta CalculoMaoObraDireta { get; }
        public CalculoCustoIndireto CalculoCustoIndireto { get; }
        public CalculoSimuladorCusto CalculoSimuladorCusto { get; }

        public static CalculosIndustriaService Criar()
        {
            return new CalculosIndustriaService();
        }

        /// <summary>
        /// Returns a new instance rather than this one: the receiver's properties stay null and
        /// only its stored DTO changes, so callers must use the returned value.
        /// </summary>
        public CalculosIndustriaService ComParametros(SimuladorCustoDto simuladorCustoDto)
        {
            _parametros = simuladorCustoDto;

            return Build();
        }

        private CalculosIndustriaService Build()
        {
            return new CalculosIndustriaService(_parametros);
        }
    }
}
