/*
 * Collects the values for a RomaneioConhecimentoTransporteEletronico one Setar call at a time and
 * then builds the entity in Criar. Each Setar method stores its argument in a private field and
 * returns the factory, so the calls chain in any order. Only SetarEmpresaReferencia transforms its
 * input, parsing the string into an ObjectId. Criar reads every field at once, together with
 * Versao and Id from the EntityVersaoFactory base, and passes them to the entity constructor.
 * Fields keep their values after Criar, so reusing one factory carries earlier settings into the
 * next entity unless they are set again.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    using System;

    using System.Collections.Generic;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RomaneiosConhecimentoTransporteEletronico;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Domain.Core;
    using MongoDB.Bson;

    public class RomaneioConhecimentoTransporteEletronicoFactory : EntityVersaoFactory<RomaneioConhecimentoTransporteEletronicoFactory>
    {
        private ObjectId _empresaReferencia;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // Parsing is delegated to HelperObjectId.TryParseReferencia and its result is stored
            // as is; what happens for a null or malformed string is decided there.
            this._empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }
        private long _numero;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarNumero(long numero)
        {
            this._numero = numero;
            return this;
        }
        /// <summary>
        /// Only the reference is stored; the sequence is neither enumerated nor copied here, so
        /// changes made to the source before Criar are seen by the entity constructor.
        /// </summary>
        private IEnumerable<ConhecimentoTransporteEletronicoReferenciado> _conhecimentoTransporteEletronicoReferenciados;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarConhecimentoTransporteEletronicoReferenciados(IEnumerable<ConhecimentoTransporteEletronicoReferenciado> conhecimentoTransporteEletronicoReferenciados)
        {
            this._conhecimentoTransporteEletronicoReferenciados = conhecimentoTransporteEletronicoReferenciados;
            return this;
        }
        private string _observacao;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarObservacao(string observacao)
        {
            this._observacao = observacao;
            return this;
        }
        private string _motorista;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarMotorista(string motorista)
        {
            this._motorista = motorista;
            return this;
        }
        private string _placa;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarPlaca(string placa)
        {
            this._placa = placa;
            return this;
        }
        /// <summary>
        /// Arrival and departure dates are stored independently; the factory checks no ordering
        /// between the two.
        /// </summary>
        private DateTime _dataChegada;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarDataChegada(DateTime dataChegada)
        {
            this._dataChegada = dataChegada;
            return this;
        }
        private DateTime _dataSaida;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarDataSaida(DateTime dataSaida)
        {
            this._dataSaida = dataSaida;
            return this;
        }
        private string _nomeUsuario;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarNomeUsuario(string nomeUsuario)
        {
            this._nomeUsuario = nomeUsuario;
            return this;
        }
        private Pessoa _transportadora;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarTransportadora(Pessoa transportadora)
        {
            this._transportadora = transportadora;
            return this;
        }
        /// <summary>
        /// Tara and both capacities are plain ints with no range check here, so zero or negative
        /// values reach the entity constructor unchanged.
        /// </summary>
        private int _tara;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarTara(int tara)
        {
            this._tara = tara;
            return this;
        }
        private int _capacidadeKg;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarCapacidadeKg(int capacidadeKg)
        {
            this._capacidadeKg = capacidadeKg;
            return this;
        }
        private int _capacidadeM3;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarCapacidadeM3(int capacidadeM3)
        {
            this._capacidadeM3 = capacidadeM3;
            return this;
        }
        /// <summary>
        /// As with the referenced documents, only the reference to the volume sequence is kept
        /// until Criar.
        /// </summary>
        private IEnumerable<VolumeRomaneioConhecimentoTransporteEletronico> _volumes;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarVolumes(IEnumerable<VolumeRomaneioConhecimentoTransporteEletronico> volumes)
        {
            this._volumes = volumes;
            return this;
        }
        /// <summary>
        /// Both print flags stay false unless their setter is called.
        /// </summary>
        private bool _imprimirVolumes;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarImprimirVolumes(bool imprimirVolumes)
        {
            this._imprimirVolumes = imprimirVolumes;
            return this;
        }
        private bool _agruparVolumesImpressao;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronicoFactory SetarAgruparVolumesImpressao(bool agruparVolumesImpressao)
        {
            this._agruparVolumesImpressao = agruparVolumesImpressao;
            return this;
        }
        /// <summary>
        /// The argument order differs from the order of the setters: observacao comes before
        /// nomeUsuario, which comes before motorista and placa, and Versao and Id go last. Keep
        /// this order matched to the entity constructor when adding a field, since several
        /// neighbouring arguments share a type and a swap would still compile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual RomaneioConhecimentoTransporteEletronico Criar()
        {
            return new RomaneioConhecimentoTransporteEletronico(this._empresaReferencia, this._numero, this._conhecimentoTransporteEletronicoReferenciados, this._observacao, this._nomeUsuario, this._motorista, this._placa, this._dataChegada, this._dataSaida, this._transportadora, this._tara, this._capacidadeKg, this._capacidadeM3, this._volumes, this._imprimirVolumes, this._agruparVolumesImpressao, Versao, Id);
        }
        /// <summary>
        /// Needs no setup. A factory sent straight to Criar yields an entity with a default
        /// ObjectId, zero for the number, tara and capacities, null strings and collections,
        /// DateTime.MinValue dates and false flags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RomaneioConhecimentoTransporteEletronicoFactory()
        {
        }
    }
}
