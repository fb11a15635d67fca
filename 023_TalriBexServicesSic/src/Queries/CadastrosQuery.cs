/*
 * Raw SQL text for the services' reads, exposed as static properties that return the string on
 * each access.
 */
namespace TalriBex.ServicesSic.Queries
{
	public class CadastrosQuery
	{
		/// <summary>
		/// Leaves out client code '00001'. The left join keeps clients that have no matching
		/// municipality, with Cli_codmun null.
		/// </summary>
		public static string Pessoa =>
			"select Clientes.*, Cimun.Cim_codmun as Cli_codmun from Clientes left join dbo.Cimun" +
			" on (Cimun.Cim_codmun = clientes.Cim_codmun) where Cli_codigo <> '00001'";

		public static string Emitente =>
			"select Ljc_tipotribut from dbo.Ljcadlojas";

		/// <summary>
		/// The inner join drops products whose sub-group has no Casubgrupos row. Only rows with
		/// Pro_eservico = 0 are read.
		/// </summary>
		public static string ProdutoEServico =>
			"select Produtos.*, Casubgrupos.Cas_subgrupo, Casubgrupos.Cas_descricao from dbo.Produtos" +
			" inner join dbo.Casubgrupos" +
			" on Produtos.Cas_subgrupo = Casubgrupos.Cas_subgrupo" +
			" where dbo.Produtos.Pro_eservico = 0";

		/// <summary>
		/// The joined tables use three-part BDSIC.dbo names, while Crmov uses the connection's own
		/// database.
		/// </summary>
		public static string PagarReceber =>
			"select Clientes.Cli_idinterno, Fpagamentos.Fpa_descrabreviada, Crmov.* from dbo.Crmov"+
			" inner join BDSIC.dbo.Clientes on Crmov.Cli_codigo = Clientes.Cli_codigo" +
			" inner join BDSIC.dbo.Fpagamentos on Crmov.Fpa_codigo = Fpagamentos.Fpa_codigo";

		public static string Conta =>
			"select * from dbo.Bcaixas";

		public static string MovimentosConta =>
			"select * from dbo.Bcmovimento";
	}
}
