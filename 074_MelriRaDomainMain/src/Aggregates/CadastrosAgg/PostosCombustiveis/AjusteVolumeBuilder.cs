/*
 * Gathers the values for an AjusteVolume through chained setters that each return this same
 * builder, and Criar hands them to the AjusteVolume constructor, which receives its default id.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public class AjusteVolumeBuilder
    {
        /// <summary>
        /// Fields never set keep their defaults when Criar runs: default ObjectId, default
        /// DateTime, and null for the tanks and user name.
        /// </summary>
        private ObjectId _empresaReferencia;
        private IEnumerable<AjusteVolumeTanque> _tanques;
        private string _nomeUsuario;
        private DateTime _data;

        public virtual AjusteVolumeBuilder SetarData(DateTime data)
        {
            _data = data;
            return this;
        }

        /// <summary>
        /// The company reference arrives as a string and is converted by TryParseReferencia before
        /// it is stored.
        /// </summary>
        public virtual AjusteVolumeBuilder SetarEmpresaReferencia(string empresaReferencia)
        {
            _empresaReferencia = empresaReferencia.TryParseReferencia();
            return this;
        }

        public virtual AjusteVolumeBuilder SetarTanques(IEnumerable<AjusteVolumeTanque> tanques)
        {
            _tanques = tanques;
            return this;
        }

        public virtual AjusteVolumeBuilder SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// Each call builds a new AjusteVolume from the current field values, so the builder can be
        /// changed and called again.
        /// </summary>
        public virtual AjusteVolume Criar() => new AjusteVolume(_data, _empresaReferencia, _tanques, _nomeUsuario);
    }
}
