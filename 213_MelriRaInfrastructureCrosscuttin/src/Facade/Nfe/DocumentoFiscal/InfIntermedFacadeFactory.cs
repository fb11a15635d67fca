/*
 * Chained builder that stores intermediary data and produces a facade only when the intermediary
 * indicator is not Desconhecido.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class InfIntermedFacadeFactory
    {
        private string _cnpj;
        private string _identificador;
        /// <summary>
        /// Defaults to the enum's zero value when SetarIndicadorIntermediadorTransacao is skipped.
        /// </summary>
        private IndicadorIntermediador _indicadorIntermediador;

        public InfIntermedFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;

            return this;
        }

        public InfIntermedFacadeFactory SetarIdentificador(string identificador)
        {
            _identificador = identificador;

            return this;
        }

        public InfIntermedFacadeFactory SetarIndicadorIntermediadorTransacao(IndicadorIntermediador indicadorIntermediador)
        {
            _indicadorIntermediador = indicadorIntermediador;

            return this;
        }

        public IInfIntermedFacade Criar()
        {
            // Criar returns null when the indicator is Desconhecido, discarding any CNPJ or
            // identifier already set, so callers must accept a null result. Every other indicator
            // value builds the facade from the stored strings.
            if(_indicadorIntermediador != IndicadorIntermediador.Desconhecido)
            {
                return new InfIntermedFacade(_cnpj, _identificador);
            }
            return null;
        }
    }
}
