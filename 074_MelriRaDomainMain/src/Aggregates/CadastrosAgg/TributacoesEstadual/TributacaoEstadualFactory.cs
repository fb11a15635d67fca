/*
 * Collects the parts of a TributacaoEstadual through chained calls and builds it in Criar. Each
 * setter stores its value or appends to the UF list and returns the same factory. Criar hands
 * those values, plus the inherited Ativo, Versao and Id, to the entity constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    public class TributacaoEstadualFactory : FactoryEntityBase<TributacaoEstadualFactory>
    {
        #region Propriedades

        private string _descricao;
        /// <summary>
        /// Created once in the constructor. Only the two Adicionar methods grow it, and neither
        /// checks for duplicates.
        /// </summary>
        private readonly List<UFTributacao> _ufsTributacao;
        private TributacaoEcf _tributacaoEcf;

        #endregion

        #region Construtores, Preenchedores

        public TributacaoEstadualFactory()
        {
            PreencherValoresPadroes();
            // Assigned before ResetarListas, so the list exists when that call runs.
            _ufsTributacao = new List<UFTributacao>();
            ResetarListas();
        }

        #endregion

        #region Setar Propriedades

        public virtual TributacaoEstadualFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual TributacaoEstadualFactory AdicionarUfTributacao(UFTributacao ufTributacao)
        {
            if (ufTributacao.IsNull()) return this;

            _ufsTributacao.Add(ufTributacao);
            return this;
        }

        public virtual TributacaoEstadualFactory AdicionarUfTributacoes(IEnumerable<UFTributacao> ufTributacao)
        {
            // A null sequence is ignored, but null elements inside a non-null sequence are added.
            // The single-item method instead skips a null entry.
            if (ufTributacao.IsNull()) return this;

            _ufsTributacao.AddRange(ufTributacao);
            return this;
        }

        public virtual TributacaoEstadualFactory SetarTributacaoEcf(TributacaoEcf tributacaoEcf)
        {
            _tributacaoEcf = tributacaoEcf;
            return this;
        }

        #endregion

        #region Criar

        public virtual TributacaoEstadual Criar()
        {
            return new TributacaoEstadual(_descricao, _ufsTributacao, _tributacaoEcf, Ativo, Versao, Id);
        }

        #endregion
    }
}
