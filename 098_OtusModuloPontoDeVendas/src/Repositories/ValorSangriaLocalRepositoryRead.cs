/*
 * Gives read access to ValorSangriaLocal aggregates behind IValorSangriaLocalRepositoryRead,
 * adding no members, so all behaviour comes from RepositoryRead<ValorSangriaLocal>.
 */
using MelriRa.Infrastructure.Data.Core;
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.Repositories
{
    public class ValorSangriaLocalRepositoryRead : RepositoryRead<ValorSangriaLocal>, IValorSangriaLocalRepositoryRead
    {
        #region Constants and Fields

        #endregion

        #region Constructors

        /// <summary>
        /// Empty parameterless constructor, so construction only runs the base class's
        /// parameterless constructor.
        /// </summary>
        public ValorSangriaLocalRepositoryRead()
        {
           
        }

        #endregion

        #region Public Methods

        #endregion

        #region Private Methods

        #endregion
    }
}
