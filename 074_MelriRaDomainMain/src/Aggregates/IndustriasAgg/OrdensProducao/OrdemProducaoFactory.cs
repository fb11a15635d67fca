using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    /// <summary>
    /// Fluent builder for OrdemProducao: every Setar method stores one value and returns this, so
    /// calls can be chained in any order and a later call overwrites an earlier one.
    /// </summary>
    public class OrdemProducaoFactory : EntityVersaoFactory<OrdemProducaoFactory>
    {
        #region [ PROPS: PRIVATE ]
        private string Descricao;
        private FichaTecnica FichaTecnica;
        /// <summary>
        /// decimal keeps fractional quantities exact, for example 2.5 units stays 2.5 with no
        /// rounding.
        /// </summary>
        private decimal Quantidade;
        private ObjectId ProdutoProduzidoReferencia;
        private string ProdutoProduzidoDescricao;
        private string Observacao;
        private ObjectId OrcamentoIndustriaReferencia;
        private ObjectId EmpresaReferencia;
        private long Numero;
        private DateTime DataHoraEmissao;
        private string NomeUsuario;
        private ObjectId OrdemProducaoReferenciaParent;
        #endregion

        #region [ METHOD: CHAINING PROPS DATA ]

        /// <summary>
        /// Chaining configurando o Numero.
        /// </summary>
        /// <param name="numero"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarNumero(Int64 numero)
        {
            this.Numero = numero;
            return this;
        }

        /// <summary>
        /// Chaining configurando o data hora emissão
        /// </summary>
        /// <param name="dataHoraEmissao"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            this.DataHoraEmissao = dataHoraEmissao;
            return this;
        }

        /// <summary>
        /// Chaining configurando o descricao
        /// </summary>
        /// <param name="descricao"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        /// <summary>
        /// Chaining configurando o fichaTecnica
        /// </summary>
        /// <param name="fichaTecnica"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarFichaTecnica(FichaTecnica fichaTecnica)
        {
            // The technical sheet is stored by reference and passed as is to the order, so changes
            // made to that object after this call are visible through it.
            this.FichaTecnica = fichaTecnica;
            return this;
        }

        /// <summary>
        /// Chaining configurando o quantidade
        /// </summary>
        /// <param name="quantidade"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this;
        }

        /// <summary>
        /// Chaining configurando o produtoProduzidoReferencia
        /// </summary>
        /// <param name="produtoProduzidoReferencia"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarProdutoProduzidoReferencia(string produtoProduzidoReferencia)
        {
            // The text reference is converted once, here, through
            // HelperObjectId.TryParseReferencia; the builder keeps only the resulting ObjectId, so
            // the original string is not available to Criar.
            this.ProdutoProduzidoReferencia = HelperObjectId.TryParseReferencia(produtoProduzidoReferencia);
            return this;
        }

        /// <summary>
        /// Chaining configurando o produtoProduzidoDescricao
        /// </summary>
        /// <param name="produtoProduzidoDescricao"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarProdutoProduzidoDescricao(string produtoProduzidoDescricao)
        {
            this.ProdutoProduzidoDescricao = produtoProduzidoDescricao;
            return this;
        }

        /// <summary>
        /// Chaining configurando o observacao
        /// </summary>
        /// <param name="observacao"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarObservacao(string observacao)
        {
            this.Observacao = observacao;
            return this;
        }

        /// <summary>
        /// Chaining configurando o orcamentoIndustriaReferencia
        /// </summary>
        /// <param name="orcamentoIndustriaReferencia"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarOrcamentoIndustriaReferencia(string orcamentoIndustriaReferencia)
        {
            this.OrcamentoIndustriaReferencia = HelperObjectId.TryParseReferencia(orcamentoIndustriaReferencia);
            return this;
        }

        /// <summary>
        /// Chaining configurando o empresaReferencia
        /// </summary>
        /// <param name="empresaReferencia"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        /// <summary>
        /// Chaining configurando o nome usuario
        /// </summary>
        /// <param name="nomeUsuario"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            this.NomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        ///  Chaining configurando o ordemProducaoReferenciaParent
        /// </summary>
        /// <param name="ordemProducaoReferenciaParent"></param>
        /// <returns></returns>
        public virtual OrdemProducaoFactory SetarOrdemProducaoReferenciaParent(string ordemProducaoReferenciaParent)
        {
            // The parent order is held as a reference only; nothing here checks that it differs
            // from the order being built.
            this.OrdemProducaoReferenciaParent = HelperObjectId.TryParseReferencia(ordemProducaoReferenciaParent);
            return this;
        }

        #endregion

        #region [ METHOD: LOAD INSTANCIA ]

        /// <summary>
        /// Metodo para criar
        /// </summary>
        /// <returns></returns>
        public virtual OrdemProducao Criar()
        {
            // Arguments are positional; empresa is passed before orcamento here, the reverse of
            // the field order, so reordering the OrdemProducao constructor or this list must keep
            // each value in its matching slot.
            return new OrdemProducao(
                Numero,
                DataHoraEmissao,
                Descricao,
                FichaTecnica,
                Quantidade,
                ProdutoProduzidoReferencia,
                ProdutoProduzidoDescricao,
                Observacao,
                EmpresaReferencia,
                OrcamentoIndustriaReferencia,
                NomeUsuario,
                OrdemProducaoReferenciaParent,
                Versao,
                Id);
        }
        #endregion
    }

}
