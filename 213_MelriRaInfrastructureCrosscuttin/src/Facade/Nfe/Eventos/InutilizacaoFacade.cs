/*
 * Holds a year, a CNPJ, a model, a series, a start number, an end number and a justification. Only
 * the year is transformed; the other values are stored as passed.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class InutilizacaoFacade : IInutilizacaoFacade
    {
        public InutilizacaoFacade(int ano, string cnpj, int modelo, int serie, long numeroInicial, long numeroFinal, string justificativa)
        {
            // The year is formatted as four-wide text, Substring(2, 2) keeps its last two
            // characters, and those are parsed back to an int. For example, 2024 becomes "2024",
            // then "24", then 24. There is no check here that numeroInicial is not above
            // numeroFinal.
            Ano = HelperString.ToInt(HelperInteger.ToStringLeftZero(ano, 4).Substring(2, 2));
            Cnpj = cnpj;
            Modelo = modelo;
            Serie = serie;
            NumeroInicial = numeroInicial;
            NumeroFinal = numeroFinal;
            Justificativa = justificativa;
        }

        public int Ano { get; protected set; }
        public string Cnpj { get; protected set; }
        public int Modelo { get; protected set; }
        public int Serie { get; protected set; }
        public long NumeroInicial { get; protected set; }
        public long NumeroFinal { get; protected set; }
        public string Justificativa { get; protected set; }
    }
}
