/*
 * Builds Atributo subclasses with a fluent builder. Each Setar method stores one value or kind
 * flag in a field and returns the same factory, so calls can be chained. Criar then reads those
 * fields to choose and construct a concrete attribute. Fields that were never set keep their
 * defaults (false, 0, null) and are passed on as they are. Nothing is reset after Criar, so a
 * reused factory keeps every earlier value and flag.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    // https://developers.mercadolivre.com.br/pt_br/catalogo-produtos#Get-atributos-de-uma-categoria
    public class AtributoFactory
    {
        /// <summary>
        /// Kind flags; more than one may be true, and then the fixed order in Criar decides which
        /// kind is built.
        /// </summary>
        private bool isBoleano;
        private bool isLista;
        private bool isNumerico;
        private bool isTexto;
        private bool isUnidade;
        /// <summary>
        /// Options and the selected option feed both list-based kinds, AtributoLista and
        /// AtributoUnidade.
        /// </summary>
        private IEnumerable<OpcaoAtributo> opcoes;
        private string titulo;
        private bool valorBoleano;
        private int valorInteiro;
        private OpcaoAtributo valorOpcaoSelecionada;
        private string valorString;
        private decimal valorUnidade;

        private string valueId;

        public virtual AtributoFactory SetarOpcoes(IEnumerable<OpcaoAtributo> opcoes)
        {
            this.opcoes = opcoes;
            return this;
        }

        public virtual AtributoFactory SetarTitulo(string titulo)
        {
            this.titulo = titulo;
            return this;
        }

        public virtual AtributoFactory SetarValor(bool valor)
        {
            this.valorBoleano = valor;
            return this;
        }

        /// <summary>
        /// The SetarValor overloads are picked by argument type: SetarValor(5) stores valorInteiro
        /// for the numeric kind, while SetarValor(5m) stores valorUnidade for the unit kind.
        /// </summary>
        public virtual AtributoFactory SetarValor(int valor)
        {
            this.valorInteiro = valor;
            return this;
        }

        public virtual AtributoFactory SetarOpcaoSelecionada(OpcaoAtributo opcao)
        {
            this.valorOpcaoSelecionada = opcao;
            return this;
        }

        public virtual AtributoFactory SetarValor(string valor)
        {
            this.valorString = valor;
            return this;
        }

        public virtual AtributoFactory SetarValor(decimal valor)
        {
            this.valorUnidade = valor;
            return this;
        }

        public virtual AtributoFactory SetarIsTexto(bool isTexto)
        {
            this.isTexto = isTexto;
            return this;
        }

        public virtual AtributoFactory SetarIsNumerico(bool isNumerico)
        {
            this.isNumerico = isNumerico;
            return this;
        }

        public virtual AtributoFactory SetarIsUnidade(bool isUnidade)
        {
            this.isUnidade = isUnidade;
            return this;
        }

        public virtual AtributoFactory SetarIsLista(bool isLista)
        {
            this.isLista = isLista;
            return this;
        }

        public virtual AtributoFactory SetarIsBoleano(bool isBoleano)
        {
            this.isBoleano = isBoleano;
            return this;
        }

        public virtual AtributoFactory SetarValueId(string valueId)
        {
            this.valueId = valueId;
            return this;
        }

        public virtual Atributo Criar()
        {
            // Unit is tested first because AtributoUnidade extends AtributoLista, so with both
            // isUnidade and isLista true the result is an AtributoUnidade. The order then goes
            // list, boolean, text, numeric, and with no flag set Criar throws a plain Exception.
            if (isUnidade)
                return new AtributoUnidade(this.valueId, this.titulo, this.valorOpcaoSelecionada, this.opcoes, this.valorUnidade);

            else if (isLista)
                return new AtributoLista(this.valueId, this.titulo, this.valorOpcaoSelecionada, this.opcoes);

            else if (isBoleano)
                return new AtributoBoleano(this.valueId, this.titulo, this.valorBoleano);

            else if (isTexto)
                return new AtributoTexto(this.valueId, this.titulo, this.valorString);

            else if (isNumerico)
                return new AtributoInteiro(this.valueId, this.titulo, this.valorInteiro);

            else
                throw new Exception("Tipo não definido ou não implementado.");
        }
    }
}
