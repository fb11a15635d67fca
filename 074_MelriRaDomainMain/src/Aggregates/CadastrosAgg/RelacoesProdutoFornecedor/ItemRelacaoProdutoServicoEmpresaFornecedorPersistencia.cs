/*
 * Stores a link between a supplier and a company product or service as ObjectId references,
 * together with a supplier code, a tax situation and the supplier's unit, in the collection named
 * by the attribute. Criar builds the richer ItemRelacaoProdutoServicoEmpresaFornecedor from this
 * stored form. It matches each reference against collections the caller supplies and passes the
 * matches through a fluent factory. The derived item holds a federal taxation entry only after
 * PreencherTributacaoFederal is called, and ObterTributacaoFederal returns null before that.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    [CollectionName("RelacoesProdutoFornecedor")]
    public class ItemRelacaoProdutoServicoEmpresaFornecedorPersistencia : EntityBase
    {
        public ItemRelacaoProdutoServicoEmpresaFornecedorPersistencia(
            string codigoFornecedor,
            ObjectId fornecedorReferencia,
            ObjectId produtoServicoEmpresaReferencia,
            ObjectId fatorConversaoReferencia,
            ObjectId operacaoFiscalReferencia,
            ISituacaoTributaria situacaoTributaria,
            string unidadeMedidaFornecedor,
            ObjectId id = default(ObjectId)
            )
        {
            CodigoFornecedor = codigoFornecedor;
            FornecedorReferencia = fornecedorReferencia;
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            FatorConversaoReferencia = fatorConversaoReferencia;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            SituacaoTributaria = situacaoTributaria;
            UnidadeMedidaFornecedor = unidadeMedidaFornecedor;
            Id = id;
        }

        /// <summary>
        /// Leaves every property at its default, so SituacaoTributaria and both strings start as
        /// null.
        /// </summary>
        public ItemRelacaoProdutoServicoEmpresaFornecedorPersistencia()
        {
        }

        public virtual string CodigoFornecedor { get; protected set; }
        public virtual ObjectId FornecedorReferencia { get; protected set; }
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }
        public virtual ObjectId FatorConversaoReferencia { get; protected set; }
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }
        /// <summary>
        /// Only this tax situation's Codigo reaches the built item, and Criar turns a null value
        /// into code 0.
        /// </summary>
        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }
        public virtual string UnidadeMedidaFornecedor { get; protected set; }

        /// <summary>
        /// Each reference is resolved with FirstOrDefault, so a missing id yields null for that
        /// part and a duplicate id resolves to its first match. For example, a FornecedorReferencia
        /// absent from fornecedores passes null to SetarFornecedor. None of the four collections
        /// may be null, since FirstOrDefault enumerates each.
        /// </summary>
        public virtual ItemRelacaoProdutoServicoEmpresaFornecedor Criar(
            IEnumerable<Pessoa> fornecedores,
            IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa,
            IEnumerable<FatorConversao> fatoresConversao,
            IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            return FluentFactory<ItemRelacaoProdutoServicoEmpresaFornecedorFactory>.Init()
                .SetarId(Id)
                .SetarCodigoFornecedor(CodigoFornecedor)
                .SetarFornecedor(fornecedores.FirstOrDefault(a => a.Id.Equals(FornecedorReferencia)))
                .SetarProdutoServicoEmpresa(produtosServicosEmpresa.FirstOrDefault(a => a.Id.Equals(ProdutoServicoEmpresaReferencia)))
                .SetarFatorConversao(fatoresConversao.FirstOrDefault(a => a.Id.Equals(FatorConversaoReferencia)))
                .SetarOperacaoFiscal(operacoesFiscais.FirstOrDefault(a => a.Id.Equals(OperacaoFiscalReferencia)))
                .SetarCodigoSituacaoTributaria(SituacaoTributaria == null ? default(int) : SituacaoTributaria.Codigo)
                .SetarUnidadeMedidaFornecedor(UnidadeMedidaFornecedor)
                .Criar();
        }
    }

    public class ItemRelacaoProdutoServicoEmpresaFornecedor : ItemRelacaoProdutoServicoEmpresaFornecedorPersistencia
    {
        /// <summary>
        /// Set only by PreencherTributacaoFederal, and stays null until then or when no candidate
        /// matches.
        /// </summary>
        private Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal _tributacaoFederal;

        public virtual Pessoa Fornecedor { get; }
        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; }
        public virtual FatorConversao FatorConversao { get; }
        public virtual OperacaoFiscal OperacaoFiscal { get; }

        /// <summary>
        /// Matches on ProdutoServicoEmpresa.TributacaoFederalReferencia, so ProdutoServicoEmpresa
        /// must be non-null here or the lookup throws. Calling this again replaces the earlier
        /// result, and the first matching id wins.
        /// </summary>
        public virtual void PreencherTributacaoFederal(IEnumerable<Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal> tributacoesFederais)
        {
            _tributacaoFederal = tributacoesFederais.FirstOrDefault(a => a.Id.Equals(ProdutoServicoEmpresa.TributacaoFederalReferencia));
        }

        public virtual Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal ObterTributacaoFederal()
        {
            return _tributacaoFederal;
        }
    }
}
