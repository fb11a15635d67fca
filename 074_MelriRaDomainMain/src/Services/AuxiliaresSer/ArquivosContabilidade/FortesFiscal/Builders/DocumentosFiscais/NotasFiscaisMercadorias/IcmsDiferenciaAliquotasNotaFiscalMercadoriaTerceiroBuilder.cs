/*
 * Provides one shared builder whose Build returns an empty sequence of Dnm records, whatever the
 * caller has done. Unlike IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder, it keeps no
 * document and needs no setup call before Build.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class IcmsDiferenciaAliquotasNotaFiscalMercadoriaTerceiroBuilder
    {
        #region Fields

        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        private static IcmsDiferenciaAliquotasNotaFiscalMercadoriaTerceiroBuilder _instanciaEstatica;

        #endregion

        #region Constructors

        private IcmsDiferenciaAliquotasNotaFiscalMercadoriaTerceiroBuilder()
        {
            
        }

        #endregion

        #region Static Methods

        public static IcmsDiferenciaAliquotasNotaFiscalMercadoriaTerceiroBuilder GetInstance()
        {
            return _instanciaEstatica ?? (_instanciaEstatica = new IcmsDiferenciaAliquotasNotaFiscalMercadoriaTerceiroBuilder());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads no input and returns Enumerable.Empty, so callers get a non-null sequence with no
        /// items.
        /// </summary>
        public virtual IEnumerable<Dnm> Build()
        {
            return Enumerable.Empty<Dnm>();
        }

        #endregion
    }
}
