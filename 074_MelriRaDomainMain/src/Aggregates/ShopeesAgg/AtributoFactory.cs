/*
 * Builds one of the Atributo subclasses from flags and values set through chained Setar methods,
 * each of which stores its argument and returns the factory. Criar checks _isLista,
 * _isListaSelecionavel and _isTexto in that order and builds the first matching type. It passes on
 * only the fields that type takes, so values stored for the other types are ignored. If no flag is
 * true, Criar throws instead of returning a default attribute.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class AtributoFactory
    {
        private string _titulo;
        private bool _isLista;
        private bool _isListaSelecionavel;
        private bool _isTexto;
        private string _valor;
        private IEnumerable<OpcaoAtributo> _opcoes;
        private IEnumerable<OpcaoAtributo> _opcoesSelecionadas;
        /// <summary>
        /// The single chosen option, passed only to AtributoLista; _opcoesSelecionadas goes only to
        /// AtributoListaSelecionavel.
        /// </summary>
        private OpcaoAtributo _opcao;
        private string _valueId;
        private string _unidade;

        public virtual AtributoFactory SetarOpcoes(IEnumerable<OpcaoAtributo> opcoes)
        {
            _opcoes = opcoes;

            return this;
        }

        public virtual AtributoFactory SetarOpcoesSelecionadas(IEnumerable<OpcaoAtributo> opcoesSelecionadas)
        {
            _opcoesSelecionadas = opcoesSelecionadas;

            return this;
        }

        public virtual AtributoFactory SetarTitulo(string titulo)
        {
            _titulo = titulo;

            return this;
        }

        public virtual AtributoFactory SetarOpcaoSelecionada(OpcaoAtributo opcao)
        {
            _opcao = opcao;

            return this;
        }

        public virtual AtributoFactory SetarValor(string valor)
        {
            _valor = valor;

            return this;
        }

        public virtual AtributoFactory SetarIsTexto(bool isTexto)
        {
            _isTexto = isTexto;

            return this;
        }

        public virtual AtributoFactory SetarIsLista(bool isLista)
        {
            _isLista = isLista;

            return this;
        }

        public virtual AtributoFactory SetarIsListaSelecionavel(bool isListaSelecionavel)
        {
            _isListaSelecionavel = isListaSelecionavel;

            return this;
        }

        public virtual AtributoFactory SetarValueId(string valueId)
        {
            _valueId = valueId;

            return this;
        }

        public virtual AtributoFactory SetarUnidade(string unidade)
        {
            _unidade = unidade;

            return this;
        }

        /// <summary>
        /// The first true flag wins: with both SetarIsLista(true) and SetarIsTexto(true) called, an
        /// AtributoLista is returned and _valor and _unidade are dropped.
        /// </summary>
        public virtual Atributo Criar()
        {
            if (_isLista)
            {
                return new AtributoLista(_valueId, _titulo, _opcao, _opcoes);
            }

            if (_isListaSelecionavel)
            {
                return new AtributoListaSelecionavel(_valueId, _titulo, _opcoes, _opcoesSelecionadas);
            }

            if (_isTexto)
            {
                return new AtributoTexto(_valueId, _titulo, _valor, _unidade);
            }

            // Reached when all three flags are false, including on a fresh factory where no flag
            // setter was called; a plain Exception is thrown rather than a more specific type.
            throw new Exception("Tipo não definido ou não implementado.");
        }
    }
}
