/*
 * Collects setting values through chained setter calls and then builds one setting object whose
 * concrete class is chosen by the type argument of Criar. Each setter stores one field and returns
 * the same factory, so calls can be chained in any order before Criar. Criar reads only the fields
 * that the chosen type needs and ignores the rest. Fields are never cleared, so a reused factory
 * carries earlier values into later creations.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    public class TipoFactory
    {
        /// <summary>
        /// Used by every created type except HorarioEnvioAutomaticoWhatsApp, which receives no
        /// title.
        /// </summary>
        private string _titulo;
        /// <summary>
        /// Read both by Inteiro and by ComboBox, where it is passed alongside the options.
        /// </summary>
        private int _valorInteiro;
        /// <summary>
        /// Read by both Texto and Senha.
        /// </summary>
        private string _valorTexto;
        private byte[] _valorBytes;
        /// <summary>
        /// Used together with the description, and only for Selecao.
        /// </summary>
        private string _referenciaSelecao;
        private string _descricaoSelecao;
        private bool _valorBoleano;
        /// <summary>
        /// Declared with the decimal keyword, that is System.Decimal, while Decimal in Criar
        /// resolves to a setting type.
        /// </summary>
        private decimal _valorDecimal;
        private DateTime _valorDataHora;
        private IEnumerable<CodigoDescricao> _opcoesComboBox;
        private IEnumerable _valorLista;
        private IList<HorarioEnvioDia> _diasHorarioEnvioAutomatico;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarTitulo(string titulo)
        {
            _titulo = titulo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarValor(DateTime valor)
        {
            _valorDataHora = valor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarValor(byte[] bytes)
        {
            _valorBytes = bytes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarValor(int inteiro)
        {
            _valorInteiro = inteiro;
            return this;
        }

        /// <summary>
        /// The SetarValor overloads are chosen at compile time by argument type; a string goes to
        /// the text field that both Texto and Senha read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarValor(string texto)
        {
            _valorTexto = texto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarReferencia(string referencia)
        {
            _referenciaSelecao = referencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarReferenciaDescricao(string referenciaDescricao)
        {
            _descricaoSelecao = referenciaDescricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarValor(bool boleano)
        {
            _valorBoleano = boleano;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarValor(decimal numerico)
        {
            _valorDecimal = numerico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarOpcoes(IEnumerable<CodigoDescricao> opcoes)
        {
            _opcoesComboBox = opcoes;
            return this;
        }

        /// <summary>
        /// Takes the non-generic IEnumerable, so a string argument still binds to the string
        /// overload as the closer match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarValor(IEnumerable lista)
        {
            _valorLista = lista;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoFactory SetarDias(IList<HorarioEnvioDia> dias)
        {
            _diasHorarioEnvioAutomatico = dias;
            return this;
        }

        /// <summary>
        /// Matches typeof(T).Name, the simple name without namespace, so only the ten listed names
        /// pick their case, and any other name, including that of a class derived from a listed
        /// type, falls through to Inteiro. For example, SetarTitulo("X").SetarValor(true) followed
        /// by Criar&lt;Boleano&gt;() yields a Boleano holding true titled X, while
        /// Criar&lt;Inteiro&gt;() with no SetarValor(int) call yields 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Tipo Criar<T>() where T : Tipo
        {
            switch (typeof(T).Name)
            {
                case "Byte":
                    return new Byte(_valorBytes, _titulo);
                case "Texto":
                    return new Texto(_valorTexto, _titulo);
                case "Senha":
                    return new Senha(_valorTexto, _titulo);
                case "Selecao":
                    return new Selecao(_referenciaSelecao, _descricaoSelecao, _titulo);
                case "Boleano":
                    return new Boleano(_valorBoleano, _titulo);
                case "Decimal":
                    return new Decimal(_valorDecimal, _titulo);
                case "ComboBox":
                    return new ComboBox(_valorInteiro, _opcoesComboBox, _titulo);
                case "HorarioEnvioAutomaticoWhatsApp":
                    // Only the day list is passed, so any title set on the factory is not used for
                    // this type.
                    return new HorarioEnvioAutomaticoWhatsApp(_diasHorarioEnvioAutomatico);
                case "Lista":
                    return new Lista(_valorLista, _titulo);
                case "DataHora":
                    return new DataHora(_valorDataHora, _titulo);
            }

            // Serves both Inteiro itself and every unmatched name.
            return new Inteiro(_valorInteiro, _titulo);
        }
    }
}
