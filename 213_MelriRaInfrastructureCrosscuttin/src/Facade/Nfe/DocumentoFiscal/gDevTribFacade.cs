using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gDevTribFacade.
    /// </summary>
    public class gDevTribFacade : IgDevTribFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gDevTrib.
        /// </summary>
        private readonly gDevTrib _gDevTrib;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="valorTributoDevolvido">O valor do tributo a ser devolvido.</param>
        public gDevTribFacade
            (
                decimal valorTributoDevolvido
            )
        {
            // The amount is copied as given. With an unset builder it is 0, and the group is still
            // created rather than left null.
            _gDevTrib =
                new gDevTrib
                {
                    vDevTrib = valorTributoDevolvido
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gDevTrib.
        /// </summary>
        /// <returns>A instância do gDevTrib.</returns>
        /// <typeparam name="TgDevTrib">Nesse caso o tipo de objeto é gDevTrib</typeparam>
        public TgDevTrib Obter<TgDevTrib>() where TgDevTrib : class
        {
            // This returns null when TgDevTrib does not match gDevTrib. In that case gCBSFacade
            // ends up with a null gDevTrib.
            return _gDevTrib as TgDevTrib;
        }
    }
}
