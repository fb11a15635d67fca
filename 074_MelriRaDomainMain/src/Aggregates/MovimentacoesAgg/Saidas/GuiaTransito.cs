using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.Validation.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Core;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    /// <summary>
    /// Transit permit for animals or plants, made of type, issuing state, series and number. Each
    /// Com method changes this instance and returns a fresh copy of all four fields. The UF
    /// reference is shared with the copy, not cloned.
    /// </summary>
    public class GuiaTransito
    {
        //--> Atributos

        private TipoGuiaTransito _tipoGuiaTransito;
        private UF _ufEmissao;
        private string _serieGuia;
        private int _numeroGuia;

        //--> Propriedades

        public virtual TipoGuiaTransito TipoGuiaTransito
        {
            get { return _tipoGuiaTransito; }
            protected set { _tipoGuiaTransito = value; }
        }

        public virtual UF UfEmissao
        {
            get { return _ufEmissao; }
            protected set { _ufEmissao = value; }
        }

        /// <summary>
        /// The property is named SeriGuia while the field and method use "Serie". Renaming it would
        /// change the member name that other code and any serialized data rely on.
        /// </summary>
        public virtual string SeriGuia
        {
            get { return _serieGuia; }
            protected set { _serieGuia = value; }
        }

        /// <summary>
        /// Plain int, so zero and negative numbers are accepted. A new instance reports 0 until
        /// ComNumeroGuia is called.
        /// </summary>
        public virtual int NumeroGuia
        {
            get { return _numeroGuia; }
            protected set { _numeroGuia = value; }
        }

        //--> Construtores

        private GuiaTransito() { }

        private GuiaTransito(TipoGuiaTransito tipoGuiaTransito, UF ufEmissao, string serieGuia, int numeroGuia)
        {
            TipoGuiaTransito = tipoGuiaTransito;
            UfEmissao = ufEmissao;
            SeriGuia = serieGuia;
            NumeroGuia = numeroGuia;
        }

        //--> Funcionalidades

        #region Builder

        /// <summary>
        /// Monta o objeto de Guia de Trânsito
        /// </summary>
        /// <returns>GuiaTransito</returns>
        protected virtual GuiaTransito Build()
        {
            // Argument order must match the constructor: type, state, series, number. The two
            // types differ, so swapping type and state would not compile.
            return new GuiaTransito(TipoGuiaTransito, UfEmissao, SeriGuia, NumeroGuia);
        }

        /// <summary>
        /// Criar uma instanca para Guia de Trânsito
        /// </summary>
        /// <returns>GuiaTransito</returns>
        public static GuiaTransito Criar()
        {
            // Starts with the enum's default type, a null UF, a null series and number 0.
            return new GuiaTransito();
        }

        #endregion

        #region Métodos Com...

        /// <summary>
        /// Atribui o "Tipo de Guia de Trânsito"
        /// </summary>
        /// <param name="tipoGuia">Enum TipoGuiaTransito</param>
        /// <returns>GuiaTransito</returns>
        public virtual GuiaTransito ComTipoGuiaTransito(TipoGuiaTransito tipoGuia)
        {
            // Like the other Com methods, this overwrites the value on the receiver first, so
            // earlier references to this object see the change.
            TipoGuiaTransito = tipoGuia;
            return Build();
        }

        /// <summary>
        /// Atribui a "UF de Emissão"
        /// </summary>
        /// <param name="ufEmissao">classe de UF</param>
        /// <returns>GuiaTransito</returns>
        public virtual GuiaTransito ComUfEmissao(UF ufEmissao)
        {
            UfEmissao = ufEmissao;
            return Build();
        }

        /// <summary>
        /// Atribui a "Serie da Guia"
        /// </summary>
        /// <param name="seriGuia">string</param>
        /// <returns>GuiaTransito</returns>
        public virtual GuiaTransito ComSerieGuia(string seriGuia)
        {
            SeriGuia = seriGuia;
            return Build();
        }

        /// <summary>
        /// Atribui o "Número da Guia"
        /// </summary>
        /// <param name="numeroGuia">int</param>
        /// <returns>GuiaTransito</returns>
        public virtual GuiaTransito ComNumeroGuia(int numeroGuia)
        {
            // The receiver is updated in place, so callers should keep using the returned copy
            // consistently.
            NumeroGuia = numeroGuia;
            return Build();
        }

        #endregion

    }
}
