/*
 * Builds a comb group from fuel product data once in the constructor and exposes it through Obter.
 * The optional nested groups, encerrante and origComb, are taken from their own facades. The
 * description passes through a chain of Helper text methods. The gas-natural tag flag is applied
 * to the finished object.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class CombBaseFacade : ICombFacade
    {
        private readonly comb _comb;

        /// <summary>
        /// The decimal parameters sit side by side, so swapped arguments would compile without
        /// error; CombFacadeFactory.Criar passes them in exactly this order. When
        /// encerranteAbastecimento or origComb is null, the matching property stays null through
        /// the null-conditional.
        /// </summary>
        public CombBaseFacade(int codigoANP, string descricaoANP, string uFConsumo, IEncerranteFacade encerranteAbastecimento, decimal percentualGasNatural, decimal percentualGasNaturalNacional, decimal percentualGasNaturalImportado, decimal valorPartida, IOrigCombFacade origComb, decimal percentualBiodiesel, bool naoGerarTagPercentualGasNatural = false)
        {
            _comb = new comb()
                   {
                       cProdANP = codigoANP,
                       descANP = descricaoANP.CopiarTexto(95).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                       UFCons = uFConsumo,
                       encerrante = encerranteAbastecimento?.Obter<encerrante>(),
                       pBio = percentualBiodiesel,
                       origComb = origComb?.Obter<List<origComb>>(),
                       pGLP = percentualGasNatural,
                       pGNn = percentualGasNaturalNacional,
                       pGNi = percentualGasNaturalImportado,
                       vPart = valorPartida
                   };

            // Runs only after the initializer has produced _comb, because it is a call on that
            // instance.
            _comb.SetarNaoGerarTagPercentualGasNatural(naoGerarTagPercentualGasNatural);
        }

        #region Implementation of IDocumentoFiscalCoreFacade

        /// <summary>
        /// Uses an as-cast, so it returns null for any type that comb cannot be cast to.
        /// </summary>
        public TComb Obter<TComb>() where TComb : class
        {
            return _comb as TComb;
        }


        #endregion
    }
}
