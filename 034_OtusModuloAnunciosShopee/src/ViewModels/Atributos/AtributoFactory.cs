/*
 * Fluent builder that turns a Shopee attribute description into the matching editor view model.
 * Callers start with Init, chain the Setar methods in any order, and finish with Criar, which
 * reads the attribute type and builds a single-choice list, a free-text field or a multi-select
 * list. The collections start as empty sequences, so Criar can count them without null checks.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.AnunciosShopee.ViewModels.Atributos
{
    public class AtributoFactory
    {
        #region Campos

        private TiposAtributoShopee _tipo;
        private string _titulo;
        private string _valorTexto;
        private string _valueId;
        private string _unidade;
        private AtributoOpcaoDto _valorOpcao;
        /// <summary>
        /// Because this starts as an empty sequence, a list-type attribute with no options set does
        /// not match in Criar and ends in the exception there.
        /// </summary>
        private IEnumerable<AtributoOpcaoDto> _opcoes = Enumerable.Empty<AtributoOpcaoDto>();
        private IEnumerable<AtributoOpcaoDto> _valoresSelecionados = Enumerable.Empty<AtributoOpcaoDto>();
        private int _maximoSelecionados;

        #endregion        

        #region Construtor

        public static AtributoFactory Init()
        {
            return new AtributoFactory();
        }

        #endregion

        #region setters

        public AtributoFactory SetarTipo(TiposAtributoShopee tipo)
        {
            _tipo = tipo;

            return this;
        }

        public AtributoFactory SetarTitulo(string titulo)
        {
            _titulo = titulo;

            return this;
        }

        /// <summary>
        /// Text values and option values are stored separately, and the type seen by Criar decides
        /// which one is used.
        /// </summary>
        public AtributoFactory SetarValor(string valor)
        {
            _valorTexto = valor;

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


        public AtributoFactory SetarValueId(string valueId)
        {
            _valueId = valueId;

            return this;
        }

        public AtributoFactory SetarUnidade(string unidade)
        {
            _unidade = unidade;

            return this;
        }

        public AtributoFactory SetarValoresSelecionados(IEnumerable<AtributoOpcaoDto> valores)
        {
            _valoresSelecionados = valores;

            return this;
        }

        public AtributoFactory SetarMaximoSelecionados(int? maximo)
        {
            // A null maximum becomes 0.
            _maximoSelecionados = maximo ?? 0;

            return this;
        }

        #endregion

        /// <summary>
        /// Single-choice and multi-select types need at least one option; with none they are not
        /// matched and reach the NotImplementedException, as any unlisted type does. For example,
        /// COMBO_BOX with three options gives an AtributoListaViewModel, but with zero options it
        /// throws.
        /// </summary>
        public AtributoViewModel Criar()
        {
            if (_tipo == TiposAtributoShopee.COMBO_BOX || _tipo == TiposAtributoShopee.DROP_DOWN)
                if (_opcoes.Count() >= 1)
                    return new AtributoListaViewModel(
                        valueId: _valueId,
                        titulo: _titulo,
                        opcoes: _opcoes,
                        valorOpcao: _valorOpcao);

            // Text attributes need no options, and the unit and text value are passed along as
            // they were set, including null if never set.
            if (_tipo == TiposAtributoShopee.TEXT_FILED)
                return new AtributoTextoViewModel(
                        valueId: _valueId,
                        unidade: _unidade,
                        titulo: _titulo,
                        valorTexto: _valorTexto);

            if (_tipo == TiposAtributoShopee.MULTIPLE_SELECT_COMBO_BOX || _tipo == TiposAtributoShopee.MULTIPLE_SELECT_DROP_DOWN)
                if (_opcoes.Count() >= 1)
                    return new AtributoListaSelecionavelViewModel(
                        valueId: _valueId,
                        titulo: _titulo,
                        opcoes: _opcoes,
                        valoresSelecionados: _valoresSelecionados,
                        valorMaximo: _maximoSelecionados);

            throw new NotImplementedException($"Não implementado ({_tipo}).");
        }
    }
}
