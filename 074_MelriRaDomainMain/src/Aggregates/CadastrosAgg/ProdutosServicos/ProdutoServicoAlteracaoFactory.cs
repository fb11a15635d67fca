/*
 * Builds a product or service change record from values set through chained setters: it yields a
 * code-based record when a code is set, and otherwise a description-based one, passing the start
 * and end dates to either.
 */
using System;
using MelriRa.EntitiesAndObjectValues;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Types;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public class ProdutoServicoAlteracaoFactory
    {
        private string _codigo;
        private string _descricao;
        /// <summary>
        /// Dates that are never set keep the DateTime default (MinValue) and are passed to the
        /// record unchanged.
        /// </summary>
        private DateTime _inicio;
        private DateTime _fim;

        public virtual ProdutoServicoAlteracaoFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;
            return this;
        }

        public virtual ProdutoServicoAlteracaoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual ProdutoServicoAlteracaoFactory SetarDataInicio(DateTime inicio)
        {
            _inicio = inicio;
            return this;
        }

        public virtual ProdutoServicoAlteracaoFactory SetarDataFim(DateTime fim)
        {
            _fim = fim;
            return this;
        }

        #region Criar

        /// <summary>
        /// An empty code counts as no code, so SetarCodigo("") plus a description yields the
        /// description variant. The description is ignored whenever a non-empty code is present.
        /// </summary>
        public virtual ProdutoServicoAlteracaoCadastro Criar()
        {
            return !string.IsNullOrEmpty(_codigo) 
                ? new ProdutoServicoAlteracaoCadastroCodigo(_codigo, _inicio, _fim) 
                : (ProdutoServicoAlteracaoCadastro)new ProdutoServicoAlteracaoCadastroDescricao(_descricao, _inicio, _fim);
        }

        #endregion
    }
}
