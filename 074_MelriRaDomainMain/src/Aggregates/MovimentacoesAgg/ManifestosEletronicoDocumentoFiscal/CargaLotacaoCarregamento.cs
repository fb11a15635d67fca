/*
 * Describes a loading point by a CEP, a latitude and a longitude, all kept as plain strings with
 * no parsing or checks. Criar gives an instance with all three null. Each Com method sets one
 * value on the current object, and Build then copies all three into a new instance. A chain such
 * as Criar().ComCep(c).ComLatitude(a) therefore returns an object carrying both c and a.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson.Serialization.Attributes;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class CargaLotacaoCarregamento
    {
        /// <summary>
        /// Passes the current three values to the private constructor, so any value left unset
        /// stays null in the copy.
        /// </summary>
        protected virtual CargaLotacaoCarregamento Build()
        {
            return new CargaLotacaoCarregamento(Cep, Latitude, Longitude);
        }

        public static CargaLotacaoCarregamento Criar()
        {
            return new CargaLotacaoCarregamento();
        }

        public virtual CargaLotacaoCarregamento ComCep(string cep)
        {
            Cep = cep;

            return Build();
        }

        public virtual CargaLotacaoCarregamento ComLatitude(string latitude)
        {
            Latitude = latitude;

            return Build();
        }

        public virtual CargaLotacaoCarregamento ComLongitude(string longitude)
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

        private CargaLotacaoCarregamento() { }

        private CargaLotacaoCarregamento(string cep, string latitude, string longitude)
        {
            Cep = cep;
            Latitude = latitude;
            Longitude = longitude;
        }

        #endregion Construtores
    }
}
