/*
 * Holds the agricultural data of an outgoing movement: a Defensivo, a GuiaTransito and a
 * TipoAgropecuario, filled in through chained Com methods. Criar starts from an empty instance.
 * Each Com method writes its value onto the current object, then Build copies all three values
 * into a new instance, which is what the caller receives. So a chain like
 * Criar().ComDefensivo(d).ComGuiaTransito(g) ends with an object holding both d and g.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.Validation.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Core;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class DadosAgropecuarios
    {
        //--> Atributos
        private Defensivo _defensivo;
        private GuiaTransito _guiaTransito;
        private TipoAgropecuario _tipoAgropecuario;

        //--> Propriedades

        public virtual Defensivo Defensivo
        {
            get { return _defensivo; }
            protected set { _defensivo = value; }
        }

        public virtual GuiaTransito GuiaTransito
        {
            get { return _guiaTransito; }
            protected set { _guiaTransito = value; }
        }

        public virtual TipoAgropecuario TipoAgropecuario
        {
            get { return _tipoAgropecuario; }
            protected set { _tipoAgropecuario = value; }
        }

        //--> Construtores

        private DadosAgropecuarios() { }

        /// <summary>
        /// Used only by Build. The references passed in are stored as they are, so the new instance
        /// shares the same Defensivo and GuiaTransito objects as the instance it was built from.
        /// </summary>
        private DadosAgropecuarios(Defensivo defensivo, GuiaTransito guiaTransito, TipoAgropecuario tipoAgropecuario)
        {
            Defensivo = defensivo;
            GuiaTransito = guiaTransito;
            TipoAgropecuario = tipoAgropecuario;
        }

        //--> Funcionalidades

        #region Builder

        /// <summary>
        /// Monta o objeto de DadosAgropecuarios
        /// </summary>
        /// <returns>DadosAgropecuarios</returns>
        protected virtual DadosAgropecuarios Build()
        {
            // Because it is protected virtual, a subclass that overrides it decides what every Com
            // method returns.
            return new DadosAgropecuarios(Defensivo, GuiaTransito, TipoAgropecuario);
        }

        /// <summary>
        /// Criar uma instanca para DadosAgropecuarios
        /// </summary>
        /// <returns>DadosAgropecuarios</returns>
        public static DadosAgropecuarios Criar()
        {
            // Fields start at their defaults, so Defensivo and GuiaTransito are null until the
            // matching Com method is called.
            return new DadosAgropecuarios();
        }

        #endregion

        #region Métodos Com...

        /// <summary>
        /// Atribui o "Defensivo"
        /// </summary>
        /// <param name="defensivo">Classe de Defensivo</param>
        /// <returns>DadosAgropecuarios</returns>
        public virtual DadosAgropecuarios ComDefensivo(Defensivo defensivo)
        {
            Defensivo = defensivo;
            // The receiver keeps the assigned value as well, and the returned copy also carries
            // whatever GuiaTransito and TipoAgropecuario were set earlier.
            return Build();
        }

        /// <summary>
        /// Atribui a "Guia de Trânsito"
        /// </summary>
        /// <param name="guiaTransito">Classe de Guia de Trânsito</param>
        /// <returns>DadosAgropecuarios</returns>
        public virtual DadosAgropecuarios ComGuiaTransito(GuiaTransito guiaTransito)
        {
            GuiaTransito = guiaTransito;
            // A null argument is stored as is, which clears any earlier guide on both the receiver
            // and the returned copy.
            return Build();
        }

        /// <summary>
        /// Atribui o "Tipo Agropecuário"
        /// </summary>
        /// <param name="tipoAgropecuario">Enum</param>
        /// <returns>DadosAgropecuarios</returns>
        public virtual DadosAgropecuarios ComTipoAgropecuario(TipoAgropecuario tipoAgropecuario)
        {
            TipoAgropecuario = tipoAgropecuario;
            return Build();
        }
        #endregion

    }
}
