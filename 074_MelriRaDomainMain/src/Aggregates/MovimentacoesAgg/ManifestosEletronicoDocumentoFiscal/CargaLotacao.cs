/*
 * Holds the loading and unloading points of a cargo as a pair of nested objects,
 * CargaLotacaoCarregamento and CargaLotacaoDescarregamento, built fluently. Criar starts an empty
 * instance, and each Com method stores its argument on the current object and then returns a fresh
 * copy through Build.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson.Serialization.Attributes;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class CargaLotacao
    {
        protected virtual CargaLotacao Build()
        {
            return new CargaLotacao(Carregamento, Descarregamento);
        }

        public static CargaLotacao Criar()
        {
            return new CargaLotacao();
        }

        /// <summary>
        /// Both the receiver and the returned copy end up holding the new carregamento, and the
        /// copy holds the same object references. Chaining from either one therefore gives the same
        /// values.
        /// </summary>
        public virtual CargaLotacao ComCarregamento(CargaLotacaoCarregamento carregamento)
        {
            Carregamento = carregamento;

            return Build();
        }

        public virtual CargaLotacao ComDescarregamento(CargaLotacaoDescarregamento descarregamento)
        {
            Descarregamento = descarregamento;

            return Build();
        }

        #region Propriedades

        public virtual CargaLotacaoCarregamento Carregamento { get; protected set; }

        public virtual CargaLotacaoDescarregamento Descarregamento { get; protected set; }

        #endregion Propriedades

        #region Construtores

        private CargaLotacao() { }

        private CargaLotacao(CargaLotacaoCarregamento carregamento, CargaLotacaoDescarregamento descarregamento)
        {
            Carregamento = carregamento;
            Descarregamento = descarregamento;
        }

        #endregion Construtores
    }
}
