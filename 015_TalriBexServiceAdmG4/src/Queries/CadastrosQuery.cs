/*
 * Gives one static entry point per registry entity that hands out a ready-made SQL builder. Each
 * property or method creates a new query object on every access and returns its result, so nothing
 * is cached or shared between calls. Cliente, Fornecedor, Transporte and Estoques each have two
 * extra members for custom fields. The first returns the text that lists the field names. The
 * second takes a NomePersonalizado list and builds the data query. The services shown pass the
 * SqlSelect values, with a mapper projection, to FirebirdContext.QueryAsync.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Kit;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Cadastros;
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Queries
{
    public class CadastrosQuery
    {
        #region Cliente

        /// <summary>
        /// Reading this property twice builds two separate ClienteQuery objects and two separate
        /// SqlSelect instances. A caller can change one without touching the other.
        /// </summary>
        public static SqlSelect<Cliente> Cliente => new ClienteQuery().SqlQuery();
        /// <summary>
        /// Returns plain SQL text, not a SqlSelect, so the caller runs it directly. Its result
        /// supplies the field list that the method below expects.
        /// </summary>
        public static string ClienteFieldsCamposPersonalizados => new ClienteQuery().SqlFieldsCampoPersonalizadoQuery();
        /// <summary>
        /// The fields sequence decides which custom columns go into the generated query text.
        /// </summary>
        public static string ClienteInformacaoCamposPersonalizados(IEnumerable<NomePersonalizado> fields) => new ClienteQuery().SqlInformacaoCampoPersonalizadoQuery(fields);

        #endregion

        #region Fornecedor

        public static SqlSelect<Fornecedor> Fornecedor => new FornecedorQuery().SqlQuery();
        public static string FornecedorFieldsCamposPersonalizados => new FornecedorQuery().SqlFieldsCampoPersonalizadoQuery();
        public static string FornecedorInformacaoCamposPersonalizados(IEnumerable<NomePersonalizado> fields) => new FornecedorQuery().SqlInformacaoCampoPersonalizadoQuery(fields);

        #endregion

        #region Tecnico

        /// <summary>
        /// Tecnico, and the entities below it other than Estoques, expose only the base select,
        /// with no custom-field members.
        /// </summary>
        public static SqlSelect<Tecnico> Tecnico => new TecnicoQuery().SqlQuery();

        #endregion

        #region Transporte

        public static SqlSelect<Transporte> Transporte => new TransporteQuery().SqlQuery();
        public static string TransporteFieldsCamposPersonalizados => new TransporteQuery().SqlFieldsCampoPersonalizadoQuery();
        public static string TransporteInformacaoCamposPersonalizados(IEnumerable<NomePersonalizado> fields) => new TransporteQuery().SqlInformacaoCampoPersonalizadoQuery(fields);

        #endregion

        #region Vendedor

        public static SqlSelect<Vendedor> Vendedor => new VendedorQuery().SqlQuery();

        #endregion

        #region Contabilista

        public static SqlSelect<Contabilista> Contabilista => new ContabilistaQuery().SqlQuery();

        #endregion

        #region Cidades

        public static SqlSelect<Cidades> Cidades => new CidadesQuery().SqlQuery();

        #endregion

        #region Paises

        public static SqlSelect<Paises> Paises => new PaisesQuery().SqlQuery();

        #endregion

        #region Estoque

        /// <summary>
        /// The plural name Estoques differs from the singular EstoqueQuery it wraps. Callers must
        /// use this spelling.
        /// </summary>
        public static SqlSelect<Estoque> Estoques => new EstoqueQuery().SqlQuery();
        public static string EstoquesFieldsCamposPersonalizados => new EstoqueQuery().SqlFieldsCampoPersonalizadoQuery();
        public static string EstoquesInformacaoCamposPersonalizados(IEnumerable<NomePersonalizado> fields) => new EstoqueQuery().SqlInformacaoCampoPersonalizadoQuery(fields);

        #endregion

        #region Componente

        public static SqlSelect<Composicao> Componente => new ComponenteQuery().SqlQuery();

        #endregion

        #region Serial

        public static SqlSelect<Seriais> Serial => new SerialQuery().SqlQuery();

        #endregion

        #region CodigoEnquadramentoIpi

        public static SqlSelect<Codigos_Enquadramento_Ipi> CodigoEnquadramentoIpi => new CodigoEnquadramentoIpiQuery().SqlQuery();

        #endregion

        #region TributacaoEstadual

        public static SqlSelect<ClFiscal> TributacaoEstadual => new TributacaoEstadualQuery().SqlQuery();

        #endregion

        #region UnidadeMedida

        public static SqlSelect<Unidades> UnidadeMedida => new UnidadeMedidaQuery().SqlQuery();

        #endregion

        #region Grupo

        public static SqlSelect<Grupos_Novos> Grupo => new GrupoQuery().SqlQuery();

        #endregion

        #region Setor

        public static SqlSelect<Setores> Setor => new SetorQuery().SqlQuery();

        #endregion

        #region Kit

        public static SqlSelect<Kits> Kit => new KitQuery().SqlQuery();

        #endregion

        #region ForEstoque

        /// <summary>
        /// RelacaoProdutoFornecedorService reads this builder to list product-supplier links.
        /// </summary>
        public static SqlSelect<For_Estoque> ForEstoque => new ForEstoqueQuery().SqlQuery();

        #endregion

        #region Emitente

        public static SqlSelect<Emitente> Emitente => new EmitenteQuery().SqlQuery();
        #endregion
    }
}
