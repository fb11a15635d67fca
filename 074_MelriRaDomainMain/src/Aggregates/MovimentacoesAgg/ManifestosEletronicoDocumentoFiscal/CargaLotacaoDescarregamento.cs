/*
 * Mirrors the loading-point type for the unloading point, with CEP, latitude and longitude stored
 * as strings exactly as given. Null, empty or malformed input is accepted. Each Com method writes
 * its value into the object it is called on and then returns a separate instance from Build
 * holding the same three values. Earlier references to the receiver also see the change.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson.Serialization.Attributes;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class CargaLotacaoDescarregamento
    {
        protected virtual CargaLotacaoDescarregamento Build()
        {
            return new CargaLotacaoDescarregamento(Cep, Latitude, Longitude);
        }

        public static CargaLotacaoDescarregamento Criar()
        {
            return new CargaLotacaoDescarregamento();
        }

        public virtual CargaLotacaoDescarregamento ComCep(string cep)
        {
            Cep = cep;

            return Build();
        }

        public virtual CargaLotacaoDescarregamento ComLatitude(string latitude)
        {
            Latitude = latitude;

            return Build();
        }

        public virtual CargaLotacaoDescarregamento ComLongitude(string longitude)
        {
            Longitude = longitude;

            return Build();
        }

        #region Propriedades

        public virtual string Cep { get; protected set; }

        public virtual string Latitude { get; protected set; }

        public virtual string Longitude { get; protected set; }

        #endregion Propriedades

        #region Construtores

        private CargaLotacaoDescarregamento() { }

        /// <summary>
        /// Only Build calls this constructor. Criar uses the parameterless one, which leaves all
        /// three properties null until they are set.
        /// </summary>
        private CargaLotacaoDescarregamento(string cep, string latitude, string longitude)
        {
            Cep = cep;
            Latitude = latitude;
            Longitude = longitude;
        }

        #endregion Construtores
    }
}
