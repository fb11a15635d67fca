/*
 * Shared root for catalog items: descriptive text, an active flag and inclusion date, fiscal
 * fields (Iat, Ippt, Ncm, Cest, federal taxation and revenue-nature ids), classification links to
 * TipoItem, GeneroItem and SubGrupo, and per-company data in ProdutoEServicoEmpresa. Goods data
 * hangs off Produto and service data off Servico. Custom field values are kept in
 * InformacoesCamposPersonalizados.
 */
using System;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios;
using TalriBex.ServiceG5.Objects.TiposItem;
using TalriBex.ServiceG5.Types;
using TalriBex.ServiceG5.Objects.GenerosItem;
using TalriBex.ServiceG5.Objects.Grupos;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class ProdutoEServico
    {
        public int Id { get; set; }

        /// <summary>
        /// Obtém ou define um valor indicando se o objeto está ativo.
        /// </summary>
        public bool Ativo { get; set; }

        /// <summary>
        /// Obtém ou define a data inclusão do registro.
        /// </summary>
        public DateTime DataInclusao { get; set; }

        /// <summary>
        /// Obtém ou define o nome do objeto.
        /// </summary>
        public string Descricao { get; set; }

        public string Caracteristica { get; set; }

        public string CodigoInterno { get; set; }

        public string Observacao { get; set; }

        public Iat Iat { get; set; }

        public Ippt Ippt { get; set; }

        public string CodigoContabil { get; set; }

        public decimal PercentualComissao { get; set; }

        public int UnidadeMedidaId { get; set; }

        /// <summary>
        /// Resolves to the TipoItem in this namespace (Id and Codigo only), not TiposItem.TipoItem.
        /// A type in the enclosing namespace wins over one brought in by a using directive placed
        /// outside it.
        /// </summary>
        public TipoItem TipoItem { get; set; }

        public int TipoItemId { get; set; }

        public int GeneroItemId { get; set; }

        public GeneroItem GeneroItem { get; set; }

        public int TributacaoFederalId { get; set; }

        public SubGrupo SubGrupo { get; set; }

        public int SubGrupoId { get; set; }

        public Servico Servico { get; set; }

        public int ServicoId { get; set; }

        /// <summary>
        /// Produto and Servico each pair an object with an int id, and nothing here keeps the two
        /// in step. An unset id reads 0.
        /// </summary>
        public Produto Produto { get; set; }

        public int ProdutoId { get; set; }

        public int NcmId { get; set; }

        /// <summary>
        /// Written with a qualified name, so it always binds to the CodigosFiscaisTributarios
        /// class.
        /// </summary>
        public CodigosFiscaisTributarios.CodigoFiscalTributario Ncm { get; set; }

        public int NaturezaReceitaId { get; set; }

        /// <summary>
        /// Held as an object only; the link back is ProdutoEServicoEmpresa.ProdutoEServicoId.
        /// </summary>
        public ProdutoEServicoEmpresa ProdutoEServicoEmpresa { get; set; }

        public string Cest { get; set; }

        public IEnumerable<InformacaoCampoPersonalizado> InformacoesCamposPersonalizados { get; set; }
    }
}
