/*
 * Models unit-conversion factors stored as entities: an abstract base checks the description and a
 * nonzero factor, and two concrete kinds either divide or multiply a quantity by it and round to a
 * given number of decimals. Each kind can produce its inverse, and a fluent factory chooses which
 * kind to build from a flag plus the inherited active, version and id values.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao
{
    #region Classes abstratas

    [CollectionName("FatoresConversao")]
    public abstract class FatorConversao : Entity
    {
        protected FatorConversao(string descricao,
                                 decimal fator,
                                 bool ativo = true,
                                 TimeSpan versao = new TimeSpan(),
                                 ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // Both checks run before any assignment; refusing a zero factor keeps Divisao.Calcular
            // from dividing by zero for instances built through this constructor.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(fator == 0, string.Format(Messages.exception_Invalido, "Fator", this.GetType().Name));

            Descricao = descricao;
            Fator = fator;

            // The whitespace-separated words of the description become search entries.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        public FatorConversao()
        {
        }

        public virtual string Descricao { get; protected set; }
        public virtual decimal Fator { get; protected set; }

        public abstract decimal Calcular(decimal quantidade, int decimaisQuantidade);
        public abstract FatorConversao ObterFatorConversaoOposto();
    }

    #endregion

    #region Classes concretas

    public class Divisao : FatorConversao
    {
        public Divisao(string descricao, decimal fator, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
                : base(descricao, fator, ativo, versao, id)
        {

        }

        public Divisao()
        {
        }

        public override decimal Calcular(decimal quantidade, int decimaisQuantidade)
        {
            // Example: quantidade 10 with Fator 4 gives 2.5, which Arredondar then rounds to
            // decimaisQuantidade places.
            return (quantidade / Fator).Arredondar(decimaisQuantidade);
        }

        public override FatorConversao ObterFatorConversaoOposto()
        {
            // The inverse keeps description and factor but takes default active, version and id
            // values instead of this entity's; applying a factor and then its inverse returns the
            // quantity up to rounding.
            return new Multiplicacao(Descricao, Fator);
        }

        public override string ToString()
        {
            // Renders as the operator followed by the factor, for example "/4".
            return string.Format("/{0}", Fator);
        }
    }

    public class FatorConversaoFactory : FactoryEntityBase<FatorConversaoFactory>
    {
        /// <summary>
        /// Stays false unless SetarMultiplicacao(true) is called, so Criar builds a Divisao by
        /// default.
        /// </summary>
        private bool _multiplicacao;
        private string _descricao;
        private decimal _fator;

        public virtual FatorConversaoFactory SetarMultiplicacao(bool multiplicacao)
        {
            _multiplicacao = multiplicacao;
            return this;
        }

        public virtual FatorConversaoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual FatorConversaoFactory SetarFator(decimal fator)
        {
            _fator = fator;
            return this;
        }

        public virtual FatorConversao Criar()
        {
            // Both branches go through the base constructor's checks, so a factory with no
            // SetarFator call keeps _fator at zero and is rejected.
            if (_multiplicacao)
                return new Multiplicacao(_descricao, _fator, Ativo, Versao, Id);

            return new Divisao(_descricao, _fator, Ativo, Versao, Id);
        }
    }

    public class Multiplicacao : FatorConversao
    {
        public Multiplicacao(string descricao, decimal fator, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(descricao, fator, ativo, versao, id)
        {

        }

        public Multiplicacao()
        {
        }

        public override decimal Calcular(decimal quantidade, int decimaisQuantidade)
        {
            // Example: quantidade 10 with Fator 4 gives 40 before rounding.
            return (quantidade * Fator).Arredondar(decimaisQuantidade);
        }

        public override FatorConversao ObterFatorConversaoOposto()
        {
            return new Divisao(Descricao, Fator);
        }

        public override string ToString()
        {
            return string.Format("x{0}", Fator);
        }
    }

    #endregion
}
