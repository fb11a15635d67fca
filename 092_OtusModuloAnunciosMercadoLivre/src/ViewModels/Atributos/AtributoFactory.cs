/*
 * Builds attribute view models fluently. Init returns a fresh factory, each Setar method stores
 * one value and returns the same instance for chaining, and Criar picks the concrete view model
 * from the stored type name and the option or unit lists. Only the values the chosen kind takes
 * reach its constructor. Unset ones keep their defaults, such as 0, false, null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.MercadosLivres;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos
{
    public class AtributoFactory
    {
        /// <summary>
        /// Start empty so that the Any() checks in Criar work when SetarOpcoes or SetarUnidades is
        /// never called.
        /// </summary>
        private IEnumerable<AtributoOpcaoDto> _opcoes = Enumerable.Empty<AtributoOpcaoDto>();
        private IEnumerable<AtributoOpcaoDto> _unidades = Enumerable.Empty<AtributoOpcaoDto>();
        private string _tipo;
        private string _titulo;
        private bool _valorBoleano;
        private int _valorInteiro;
        private decimal _valorDecimal;
        private string _valorTexto;
        private string _valueId;
        private bool _required;
        private AtributoOpcaoDto _valorOpcao;

        public static AtributoFactory Init()
        {
            return new AtributoFactory();
        }

        public AtributoFactory SetarTipo(string tipo)
        {
            _tipo = tipo;
            return this;
        }

        public AtributoFactory SetarTitulo(string titulo)
        {
            _titulo = titulo;
            return this;
        }

        public AtributoFactory SetarValor(string valor)
        {
            _valorTexto = valor;
            return this;
        }

        public AtributoFactory SetarValor(int valor)
        {
            _valorInteiro = valor;
            return this;
        }

        public AtributoFactory SetarValor(decimal valor)
        {
            _valorDecimal = valor;
            return this;
        }

        public AtributoFactory SetarValor(AtributoOpcaoDto valor)
        {
            _valorOpcao = valor;
            return this;
        }

        public AtributoFactory SetarOpcoes(IEnumerable<AtributoOpcaoDto> opcoes)
        {
            _opcoes = opcoes;
            return this;
        }

        public AtributoFactory SetarValor(bool valor)
        {
            _valorBoleano = valor;
            return this;
        }

        public AtributoFactory SetarValueId(string valueId)
        {
            _valueId = valueId;
            return this;
        }

        public AtributoFactory SetarUnidades(IEnumerable<AtributoOpcaoDto> unidades)
        {
            _unidades = unidades;
            return this;
        }

        public AtributoFactory SetarRequired(bool required)
        {
            _required = required;
            return this;
        }

        public AtributoViewModel Criar()
        {
            // Order matters: non-empty options make a list whatever the type name is. For example,
            // type "string" with three options still gives an AtributoListaViewModel.
            if (_tipo.Equals("list") || _opcoes.Any())
            {
                return new AtributoListaViewModel(_valueId, _titulo, _opcoes, _valorOpcao);
            }
            // Units outrank plain numbers. A unit attribute takes the decimal value, while
            // "number" below takes the integer one.
            if (_tipo.Equals("number_unit") || _unidades.Any())
            {
                return new AtributoUnidadeViewModel(_valueId, _titulo, _valorDecimal, _unidades, _valorOpcao);
            }
            if (_tipo.Equals("string"))
            {
                return new AtributoTextoViewModel(_valueId, _titulo, _valorTexto);
            }
            if (_tipo.Equals("number"))
            {
                return new AtributoInteiroViewModel(_valueId, _titulo, _valorInteiro);
            }
            if (_tipo.Equals("boolean"))
            {
                return new AtributoBoleanoViewModel(_valueId, _titulo, _valorBoleano);
            }

            // Any other type name, such as "date", throws an exception that names the type.
            throw new NotImplementedException($"Não implementado ({_tipo}).");
        }
    }
}
