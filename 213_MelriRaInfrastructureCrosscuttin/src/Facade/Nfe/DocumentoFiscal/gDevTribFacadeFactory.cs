using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gDevTribFacade.
    /// </summary>
    public class gDevTribFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o _valorTributoDevolvido.
        /// </summary>
        private decimal _valorTributoDevolvido;

        /// <summary>
        /// Atribui o valor do ValorTributoDevolvido.
        /// </summary>
        /// <param name="valorTributoDevolvido">Valor do ValorTributoDevolvido.</param>
        /// <returns>Fábrica de gDevTribFacadeFactory.</returns>
        public gDevTribFacadeFactory SetarValorTributoDevolvido(decimal valorTributoDevolvido)
        {
            // This replaces any earlier value. If it is never called, 0 is used.
            _valorTributoDevolvido = valorTributoDevolvido;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gDevTribFacade.
        /// </summary>
        /// <returns>A instância do gDevTribFacade.</returns>
        public IgDevTribFacade Criar()
        {
            // A new facade is created on each call. Whether to attach it, and so create the group,
            // is up to the caller.
            return new gDevTribFacade(_valorTributoDevolvido);
        }
    }
}
