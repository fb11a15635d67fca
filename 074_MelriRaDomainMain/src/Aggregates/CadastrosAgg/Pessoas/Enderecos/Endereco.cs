/*
 * Abstract base for a street address. The protected constructor validates street, number and
 * district, stores them, and creates an empty list of search terms. Derived classes add to that
 * list through the AdicionarInformacaoPesquisa overloads. ComDescricao sets an optional
 * description and can be chained, ToText joins the parts into one line, and Visitar hands the
 * instance to a visitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos
{
    public abstract class Endereco
    {
        private List<string> informacoesPesquisa;

        #region Constructors

        protected Endereco(string logradouro, string numero, string complemento, string bairro)
        {
            informacoesPesquisa = new List<string>();

            // Street, number and district must each be at least one character long. Each message
            // names the field and the runtime type, so a failure raised while building an
            // EnderecoExterior names that class. Complemento is not checked.
            AssertionConcern.AssertArgumentLength(logradouro, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Logradouro", this.GetType().Name));
            AssertionConcern.AssertArgumentLength(numero, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Numero", this.GetType().Name));
            AssertionConcern.AssertArgumentLength(bairro, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Bairro", this.GetType().Name));

            Logradouro = logradouro;
            Numero = numero;
            Complemento = complemento.IsEmptyUseNull();
            Bairro = bairro;
        }

        #endregion

        #region Auto Properties
        public virtual string Logradouro { get; protected set; }
        public virtual string Numero { get; protected set; }
        public virtual string Complemento { get; protected set; }
        public virtual string Bairro { get; protected set; }
        public virtual string Descricao { get; protected set; }
        /// <summary>
        /// Preenchimento Automatico da informação pelo metodo que faz parte da base.
        /// </summary>
        public virtual IReadOnlyCollection<string> InformacoesPesquisa
        {
            get { return informacoesPesquisa; }
            // The setter copies the given sequence into a new list, so later changes to the source
            // do not reach this instance; the getter exposes the live list as read-only.
            protected set { informacoesPesquisa = new List<string>(value); }
        }
        #endregion

        #region Metodos

        protected virtual void AdicionarInformacaoPesquisa(IEnumerable<string> informacoes)
        {
            var informacoesTratadas = informacoes.ToListEmptyWhenNull();

            if (!informacoesTratadas.Any())
                return;

            foreach (string informacao in informacoesTratadas)
                AdicionarInformacaoPesquisa(informacao);
        }

        protected virtual void AdicionarInformacaoPesquisa(string informacao)
        {
            if (String.IsNullOrWhiteSpace(informacao))
                return;

            // Null and whitespace-only terms were skipped above. The rest pass through
            // RemoveDiacritics and the current culture's ToLower before storing, and duplicates
            // are not filtered.
            var informacaoTratada = informacao.RemoveDiacritics().ToLower();
            
            this.informacoesPesquisa.Add(informacaoTratada);
        }
        #endregion Metodos


        public virtual void Visitar(IVisitor visitor)
        {
            // The visitor receives this instance itself; EnderecoExteriorVisitor, for example,
            // checks whether it is an EnderecoExterior to copy the extra fields.
            visitor.Visit(this);
        }

        #region Interface

        public virtual Endereco ComDescricao(string descricao)
        {
            // Returning this allows chaining after construction, e.g. new
            // EnderecoExterior(...).ComDescricao("Casa").
            this.Descricao = descricao.IsEmptyUseNull();
            return this;
        }

        #endregion

        #region Properties
        public virtual string ToText
        {
            get
            {
                // A null Complemento formats as empty, so "Rua A", "10", null, "Centro" yields
                // "Rua A, 10  Centro" with two spaces.
                return string.Format("{0}, {1} {2} {3}",
                    this.Logradouro,
                    this.Numero,
                    this.Complemento,
                    this.Bairro);
            }
        }
        #endregion

        #region Factories
        /// <summary>
        /// Runs no validation and creates no search list; only the protected constructor sets that
        /// list up.
        /// </summary>
        public Endereco()
        { }
        #endregion
    }
}
