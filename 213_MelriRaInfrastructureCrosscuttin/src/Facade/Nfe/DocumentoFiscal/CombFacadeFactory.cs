/*
 * Fluent builder for CombBaseFacade: each Setar method stores one value and returns this for
 * chaining, and Criar passes everything collected to the facade constructor. Setters may be called
 * in any order and repeated, and the last call wins. Unset numbers stay 0, unset facades and
 * strings stay null, and the gas-natural flag stays false.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class CombFacadeFactory
    {
        private int _codigoANP;
        private string _descricaoANP;
        private string _uFConsumo;
        private IEncerranteFacade _encerranteAbastecimento;
        private IOrigCombFacade _origComb;
        private decimal _percentualGasNatural;
        private decimal _percentualGasNaturalNacional;
        private decimal _percentualGasNaturalImportado;
        private decimal _valorPartida;
        /// <summary>
        /// Defaults to false, which matches the default of the constructor's optional parameter.
        /// </summary>
        private bool _naoGerarTagPercentualGasNatural;
        private decimal _percentualBiodiesel;

        public CombFacadeFactory SetarCodigoAnp(int codigoAnp)
        {
            _codigoANP = codigoAnp;
            return this;
        }

        public CombFacadeFactory SetarDescricaoAnp(string descricaoAnp)
        {
            // The description and the UF are passed through LimparEspacos here; the description
            // goes through further Helper methods inside CombBaseFacade.
            _descricaoANP = descricaoAnp.LimparEspacos();
            return this;
        }

        public CombFacadeFactory SetarUfConsumo(string ufConsumo)
        {
            _uFConsumo = ufConsumo.LimparEspacos();
            return this;
        }

        public CombFacadeFactory SetarEncerranteAbastecimento(IEncerranteFacade encerranteAbastecimento)
        {
            _encerranteAbastecimento = encerranteAbastecimento;
            return this;
        }

        /// <summary>
        /// The method name ends in OrigCom; the stored facade supplies the origComb list when the
        /// facade is built.
        /// </summary>
        public CombFacadeFactory SetarOrigCom(IOrigCombFacade origComb)
        {
            _origComb = origComb;
            return this;
        }

        public CombFacadeFactory SetarPercentualGasNatural(decimal percentualGasNatural)
        {
            _percentualGasNatural = percentualGasNatural;
            return this;
        }

        public CombFacadeFactory SetarPercentualGasNaturalNacional(decimal percentualGasNaturalNacional)
        {
            _percentualGasNaturalNacional = percentualGasNaturalNacional;
            return this;
        }

        public CombFacadeFactory SetarPercentualGasNaturalImportado(decimal percentualGasNaturalImportado)
        {
            _percentualGasNaturalImportado = percentualGasNaturalImportado;
            return this;
        }

        public CombFacadeFactory SetarValorPartida(decimal valorPartida)
        {
            _valorPartida = valorPartida;
            return this;
        }

        public CombFacadeFactory SetarNaoGerarTagPercentualGasNatural(bool naoGerarTagPercentualGasNatural)
        {
            _naoGerarTagPercentualGasNatural = naoGerarTagPercentualGasNatural;
            return this;
        }

        public CombFacadeFactory SetarPercentualBiodiesel(decimal percentualBiodiesel)
        {
            _percentualBiodiesel = percentualBiodiesel;
            return this;
        }

        public ICombFacade Criar()
        {
            // The argument order must match the CombBaseFacade constructor: origComb comes after
            // valorPartida, and the biodiesel percentage comes before the flag. Because the
            // decimals are positional, any reordering would compile and silently swap values.
            return new CombBaseFacade(_codigoANP, _descricaoANP, _uFConsumo, _encerranteAbastecimento, _percentualGasNatural, _percentualGasNaturalNacional, _percentualGasNaturalImportado, _valorPartida, _origComb, _percentualBiodiesel, _naoGerarTagPercentualGasNatural);
        }
    }
}
