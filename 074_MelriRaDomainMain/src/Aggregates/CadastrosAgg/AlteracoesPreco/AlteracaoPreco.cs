/*
 * Abstract price-change entity, stored under the "AlteracoesPreco" collection. It checks its
 * description and percentage when built and leaves the price math to subclasses through Calcular.
 * The base value can be swapped afterwards with SetarValorBase, and Valor reflects the new value
 * on the next read.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco
{
    [CollectionName("AlteracoesPreco")]
    public abstract class AlteracaoPreco : Entity
    {
        private decimal _valorBase;
        private string _descricao;
        private decimal _percentual;

        protected abstract decimal Calcular();

        protected AlteracaoPreco(string descricao, decimal percentual, decimal valorBase = 0, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId()) : base(ativo, versao, id)
        {
            // Description must be at least one character long.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Descricao), GetType().Name));

            // Zero and negative percentages are rejected, so only strictly positive ones pass.
            AssertionConcern.AssertArgumentFalse(percentual <= decimal.Zero, string.Format(Messages.exception_Invalido, nameof(Percentual), GetType().Name));

            Descricao = descricao;

            Percentual = percentual;

            _valorBase = valorBase;

            // The description is split on whitespace, and each word is registered as search
            // information.
            this.AdicionarInformacaoPesquisa(Descricao.Split());
        }

        /// <summary>
        /// Runs no validation, so fields keep their defaults.
        /// </summary>
        public AlteracaoPreco() { }

        public virtual string Descricao
        {
            get => _descricao;
            protected set => _descricao = value;
        }

        public virtual decimal Percentual
        {
            get => _percentual;
            protected set => _percentual = value;
        }

        public virtual decimal ValorBase
        {
            get => _valorBase;
        }

        public virtual decimal Valor
        {
            // Computed again on every read, never cached, so it follows later SetarValorBase
            // calls.
            get => Calcular();
        }

        public virtual AlteracaoPreco SetarValorBase(decimal valorBase)
        {
            _valorBase = valorBase;

            return this;
        }
    }
}
