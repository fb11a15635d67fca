using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gDifFacade.
    /// </summary>
    public class gDifFacade : IgDifFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gDif.
        /// </summary>
        private readonly gDif _gDif;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="percentualDiferimento">O percentual do diferimento.</param>
        /// <param name="valorDiferimento">O valor do diferimento.</param>
        public gDifFacade
            (
                decimal percentualDiferimento,
                decimal valorDiferimento 
            )
        {
            // The percentage and the amount are stored apart. For example, pDif 40 on a tax of 100
            // does not fill in vDif 40 by itself.
            _gDif =
                new gDif
                {
                    pDif = percentualDiferimento,
                    vDif = valorDiferimento
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gDif.
        /// </summary>
        /// <returns>A instância do gDif.</returns>
        /// <typeparam name="TgDif">Nesse caso o tipo de objeto é gDif</typeparam>
        public TgDif Obter<TgDif>() where TgDif : class
        {
            // This returns null when TgDif is not gDif or one of its base types.
            return _gDif as TgDif;
        }
    }
}
