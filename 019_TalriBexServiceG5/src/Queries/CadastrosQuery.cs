/*
 * Gathers the SELECT builders for registration records behind one static class, so callers such as
 * UsuarioService can write CadastrosQuery.Usuario instead of creating the matching query class
 * themselves. Each property hands off to its own query class from the Cadastros namespace and
 * returns that class's SqlQuery result, typed by the record object the rows map into. No state is
 * kept here: every read of a property runs the constructor and the SqlQuery call again.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Bicos;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.Etiquetas;
using TalriBex.ServiceG5.Objects.FatoresConversao;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Objects.Grupos;
using TalriBex.ServiceG5.Objects.Impressoras;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeCusto;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeVenda;
using TalriBex.ServiceG5.Objects.Kits;
using TalriBex.ServiceG5.Objects.Marcas;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Objects.Profissoes;
using TalriBex.ServiceG5.Objects.Promocoes;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Objects.Setores;
using TalriBex.ServiceG5.Objects.TabelasPreco;
using TalriBex.ServiceG5.Objects.TanquesBombas;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using TalriBex.ServiceG5.Objects.Tributacoes.Municipais;
using TalriBex.ServiceG5.Objects.UnidadesMedida;
using TalriBex.ServiceG5.Queries.Cadastros;

namespace TalriBex.ServiceG5.Queries
{
    /// <summary>
    /// Has no instance members, and every property is static and expression-bodied, so there is no
    /// field, cache or start-up order to respect when adding an entry.
    /// </summary>
    public class CadastrosQuery
    {
        public static SqlSelect<Cfop> Cfop => new CfopQuery().SqlQuery();

        public static SqlSelect<UnidadeMedida> UnidadeMedida => new UnidadeMedidaQuery().SqlQuery();

        public static SqlSelect<Impressora> Impressora => new ImpressoraQuery().SqlQuery();

        public static SqlSelect<Marca> Marca => new MarcaQuery().SqlQuery();

        public static SqlSelect<Setor> Setor => new SetorQuery().SqlQuery();

        public static SqlSelect<Grupo> Grupo => new GrupoQuery().SqlQuery();

        public static SqlSelect<GradeLinha> GradeLinha => new GradeLinhaQuery().SqlQuery();

        public static SqlSelect<GradeColuna> GradeColuna => new GradeColunaQuery().SqlQuery();

        public static SqlSelect<Grade> Grade => new GradeQuery().SqlQuery();

        public static SqlSelect<TributacaoMunicipal> TributacaoMunicipal => new TributacaoMunicipalQuery().SqlQuery();

        public static SqlSelect<TributacaoEstadual> TributacaoEstadual => new TributacaoEstadualQuery().SqlQuery();

        public static SqlSelect<TributacaoFederal> TributacaoFederal => new TributacaoFederalQuery().SqlQuery();

        public static SqlSelect<TributacaoIpi> TributacaoIpi => new TributacaoIpiQuery().SqlQuery();

        public static SqlSelect<TributacaoPisCofins> TributacaoPisCofins => new TributacaoPisCofinsQuery().SqlQuery();

        /// <summary>
        /// The property name and its type differ here: TipoPersonalizado is built by
        /// TipoPersonalizadoQuery but yields rows of CampoPersonalizado, so search by the element
        /// type, not the property name, to find where it is used.
        /// </summary>
        public static SqlSelect<CampoPersonalizado> TipoPersonalizado => new TipoPersonalizadoQuery().SqlQuery();

        public static SqlSelect<Promocao> Promocao => new PromocaoQuery().SqlQuery();

        public static SqlSelect<FatorConversao> FatorConversao => new FatorConversaoQuery().SqlQuery();

        public static SqlSelect<Kit> Kit => new KitQuery().SqlQuery();

        /// <summary>
        /// Rows are typed as the shared RelacaoProdutoPessoa while the builder is
        /// RelacaoProdutoFornecedorQuery, so the element type alone does not show which relation a
        /// query came from.
        /// </summary>
        public static SqlSelect<RelacaoProdutoPessoa> RelacaoProdutoFornecedor => new RelacaoProdutoFornecedorQuery().SqlQuery();

        public static SqlSelect<TabelaPreco> TabelaPreco => new TabelaPrecoQuery().SqlQuery();

        public static SqlSelect<Pessoa> Pessoa => new PessoaQuery().SqlQuery();

        public static SqlSelect<Emitente> Emitente => new EmitenteQuery().SqlQuery();

        public static SqlSelect<Profissao> Profissao => new ProfissaoQuery().SqlQuery();

        public static SqlSelect<ProdutoEServico> ProdutoEServico => new ProdutoEServicoQuery().SqlQuery();

        /// <summary>
        /// Read by UsuarioService.ObterListaDeUsuarios together with MapperProjectionUsuario, so a
        /// change to the columns selected here may need a matching change in that mapper.
        /// </summary>
        public static SqlSelect<Usuario> Usuario => new UsuarioQuery().SqlQuery();

        public static SqlSelect<Bico> Bico => new BicoQuery().SqlQuery();

        public static SqlSelect<Bomba> Bomba => new BombaQuery().SqlQuery();

        public static SqlSelect<Tanque> Tanque => new TanqueQuery().SqlQuery();

        /// <summary>
        /// These two property names leave out the "De" found in their element types,
        /// IndiceCalculoPrecoDeCusto and IndiceCalculoPrecoDeVenda, and follow the builder class
        /// names instead.
        /// </summary>
        public static SqlSelect<IndiceCalculoPrecoDeCusto> IndiceCalculoPrecoCusto => new IndiceCalculoPrecoCustoQuery().SqlQuery();

        public static SqlSelect<IndiceCalculoPrecoDeVenda> IndiceCalculoPrecoVenda => new IndiceCalculoPrecoVendaQuery().SqlQuery();
    }
}
