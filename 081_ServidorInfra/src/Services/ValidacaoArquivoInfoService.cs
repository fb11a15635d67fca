/*
 * Counts the days from today until the head-office limit date in the enablement file data,
 * negative once that date has passed.
 */
namespace Servidor.Infra.Services
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;

    public class ValidacaoArquivoInfoService
    {
        private readonly Habilitacao _habilitacao;

        public ValidacaoArquivoInfoService(Habilitacao habilitacao)
        {
            _habilitacao = habilitacao;
        }

        public int DiasAteDataLimite()
        {
            var data = _habilitacao.DadosArquivoHabilitacao.Matriz.DataLimite;
            var hoje = System.DateTime.Today;

            var resultado = (data - hoje).TotalDays;

            // Convert.ToInt32 rounds fractional days to the nearest integer, halves to even.
            return System.Convert.ToInt32(resultado);
        }
    }
}
