/*
 * Fluent builder for ConhecimentoTransporteEletronicoReferenciado. Each Setar method stores its
 * argument in a private field and returns the same factory, so calls can be chained in any order.
 * A later call to the same setter overwrites the earlier value. Criar passes all current field
 * values to the entity's full constructor. Any field that was never set reaches the entity at its
 * default value. The factory keeps its state after Criar, so it can be reused or called again.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RomaneiosConhecimentoTransporteEletronico
{
    //------------------------------------------------------------------------------

    public class ConhecimentoTransporteEletronicoReferenciadoFactory
    {
        private Int64 _numero;
        private String _serie;
        private DateTime _dataHoraEmissao;

        private String _nomeTomador;
        private String _municipioTomador;
        private String _bairroTomador;

        /// <summary>
        /// Holds the parsed form of the string given to
        /// SetarConhecimentoTransporteEletronicoReferencia, not the string itself.
        /// </summary>
        private ObjectId _ConhecimentoTransporteEletronicoReferencia;

        private Decimal _total;

        //===============================================================================

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarNumero(Int64 numero)
        {
            this._numero = numero;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarSerie(String serie)
        {
            this._serie = serie;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            this._dataHoraEmissao = dataHoraEmissao;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarNomeTomador(String nomeTomador)
        {
            this._nomeTomador = nomeTomador;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarMunicipioTomador(String municipioTomador)
        {
            this._municipioTomador = municipioTomador;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarBairroTomador(String bairroTomador)
        {
            this._bairroTomador = bairroTomador;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarConhecimentoTransporteEletronicoReferencia(String conhecimentoTransporteEletronicoReferencia)
        {
            // The bool that TryParse returns is discarded. A string that does not parse, including
            // null, does not throw. Instead TryParse writes the default ObjectId into the field,
            // replacing any id set earlier.
            ObjectId.TryParse(conhecimentoTransporteEletronicoReferencia, out this._ConhecimentoTransporteEletronicoReferencia);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciadoFactory SetarTotal(Decimal total)
        {
            this._total = total;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConhecimentoTransporteEletronicoReferenciado Criar()
        {
            // Builds a new entity on each call from the current fields, so two calls with no
            // setter calls in between return separate objects with equal values.
            var conhecimentoTransporteEletronicoReferenciado = new ConhecimentoTransporteEletronicoReferenciado(this._numero, this._serie, this._dataHoraEmissao, 
                this._nomeTomador, this._municipioTomador, this._bairroTomador, this._ConhecimentoTransporteEletronicoReferencia, this._total);

            return conhecimentoTransporteEletronicoReferenciado;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConhecimentoTransporteEletronicoReferenciadoFactory()
        {
        }
    }

    //------------------------------------------------------------------------------
}
