/*
 * Abstract base for taxes that stores a tax situation code, set through a chainable method that
 * accepts any int.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public abstract class ImpostoCte
    {
        public virtual int CodigoSituacaoTributaria { get; protected set; }

        public ImpostoCte()
        {
        }

        #region Builder 
        /// <summary>
        /// Returns this typed as ImpostoCte, so a subclass caller needs a cast to keep chaining its
        /// own methods.
        /// </summary>
        public virtual ImpostoCte ComCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            CodigoSituacaoTributaria = codigoSituacaoTributaria;
            return this;
        }
        #endregion
    }
}
