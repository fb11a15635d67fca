/*
 * Collects the values of a load manifest one setter call at a time and hands them all to the
 * RomaneioCarga constructor in Criar. Each Setar method writes one private field and returns the
 * same factory, so calls can be chained in any order, and a repeated call overwrites the earlier
 * value. Fields that are never set reach Criar with the language defaults: null for strings,
 * sequences and the carrier, false for the flags, zero for the numbers and DateTime.MinValue for
 * the dates. Versao and Id are not declared here and are inherited from the base factory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga
{
    /// <summary>
    /// Holds mutable state, so one instance describes one manifest at a time. Reusing it after
    /// Criar carries every earlier value into the next manifest unless that value is set again.
    /// </summary>
    public class RomaneioCargaFactory : EntityVersaoFactory<RomaneioCargaFactory>
    {
        /// <summary>
        /// Filled from a string by SetarEmpresaReferencia. Only the parsed ObjectId is kept, and
        /// that is what Criar passes on.
        /// </summary>
        private MongoDB.Bson.ObjectId _empresaReferencia;

        private long _numero;

        /// <summary>
        /// The item, volume and referenced-movement sequences are stored as the very references
        /// passed in, with no copy and no enumeration here. A caller's list that changes before
        /// Criar is therefore passed on in its changed form.
        /// </summary>
        private IEnumerable<ItemRomaneioCarga> _itens;

        private IEnumerable<VolumeRomaneioCarga> _volumes;
        
        private IEnumerable<MovimentacaoReferenciada> _movimentacoesReferenciadas;

        private string _observacao;

        private bool _imprimirItens;

        private bool _agruparItensImpressao;

        private bool _imprimirVolumes;

        private bool _agruparVolumesImpressao;

        private string _nomeUsuario;

        private string _motorista;

        private string _placa;

        /// <summary>
        /// Dates left unset stay at DateTime.MinValue, and the factory does not check that
        /// _dataSaida comes after _dataChegada.
        /// </summary>
        private DateTime _dataChegada;

        private DateTime _dataSaida;

        private Pessoa _transportadora;

        /// <summary>
        /// Tara and the two capacities are plain ints with no range check in the factory, so zero
        /// or negative values are forwarded unchanged.
        /// </summary>
        private int _tara;

        private int _capacidadeKg;

        private int _capacidadeM3;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The conversion happens when the setter is called, so the original text is not kept.
            // How an unparseable value is handled is left to HelperObjectId.TryParseReferencia.
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarNumero(long numero)
        {
            _numero = numero;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarItens(IEnumerable<ItemRomaneioCarga> itens)
        {
            _itens = itens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarVolumes(IEnumerable<VolumeRomaneioCarga> volumes)
        {
            _volumes = volumes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarSetarMovimentacoesReferencias(IEnumerable<MovimentacaoReferenciada> setarMovimentacoesReferencias)
        {
            _movimentacoesReferenciadas = setarMovimentacoesReferencias;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarMotorista(string motorista)
        {
            _motorista = motorista;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarPlaca(string placa)
        {
            _placa = placa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarDataChegada(DateTime dataChegada)
        {
            _dataChegada = dataChegada;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarDataSaida(DateTime dataSaida)
        {
            _dataSaida = dataSaida;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarImprimirItens(bool imprimirItens)
        {
            _imprimirItens = imprimirItens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarAgruparItensImpressao(bool agruparItensImpressao)
        {
            _agruparItensImpressao = agruparItensImpressao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarImprimirVolumes(bool imprimirVolumes)
        {
            _imprimirVolumes = imprimirVolumes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarAgruparVolumesImpressao(bool agruparVolumesImpressao)
        {
            _agruparVolumesImpressao = agruparVolumesImpressao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarTransportadora(Pessoa transportadora)
        {
            _transportadora = transportadora;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarTara(int tara)
        {
            _tara = tara;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarCapacidadeKg(int capacidadeKg)
        {
            _capacidadeKg = capacidadeKg;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCargaFactory SetarCapacidadeM3(int capacidadeM3)
        {
            _capacidadeM3 = capacidadeM3;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RomaneioCarga Criar()
        {
            // Builds a new RomaneioCarga on each call from the current field values and validates
            // nothing here. The arguments are positional and several share a type, so their order
            // must match the constructor's parameters exactly. Note that _observacao follows the
            // four print flags instead of sitting beside the other strings. Swapping, say,
            // _motorista and _placa would still compile.
            return new RomaneioCarga(_empresaReferencia, _numero, _itens, _volumes, _movimentacoesReferenciadas, _imprimirItens, _agruparItensImpressao,
                _imprimirVolumes, _agruparVolumesImpressao, _observacao, _nomeUsuario, _motorista, _placa, _dataChegada,
                _dataSaida, _transportadora, _tara, _capacidadeKg, _capacidadeM3, Versao, Id);
        }
    }
}
