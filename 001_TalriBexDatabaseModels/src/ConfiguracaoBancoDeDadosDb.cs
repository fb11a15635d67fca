/*
 * Read-only settings for converting from a database. It stores the database type, a file path, a
 * server and a database name, and adds IsArquivo, which is derived from the path. The shared
 * values are handed to ConfiguracaoDb.
 */
namespace TalriBex.Database.Models
{
    public class ConfiguracaoBancoDeDadosDb : ConfiguracaoDb
    {
        /// <summary>
        /// This leaves every string null and IsArquivo false.
        /// </summary>
        public ConfiguracaoBancoDeDadosDb() { }

        public ConfiguracaoBancoDeDadosDb(string sistema, string navegacaoPersonalizada, string tipoBancoDeDados, string caminhoBancoDeDados, bool converterPessoa, bool converterProdutoEServico, bool converterMovimentacaoDeEntradaESaida, bool converterMovimentacaoFinanceira, string servidor, string database) : base(sistema, navegacaoPersonalizada, converterPessoa, converterProdutoEServico, converterMovimentacaoDeEntradaESaida, converterMovimentacaoFinanceira)
        {
            // IsArquivo is true only when a path is given, for example "C:\\dados\\base.db" gives
            // true, while null or "" gives false, whatever servidor and database hold.
            IsArquivo = !string.IsNullOrEmpty(caminhoBancoDeDados);
            TipoBancoDeDados = tipoBancoDeDados;
            CaminhoBancoDeDados = caminhoBancoDeDados;
            Servidor = servidor;
            Database = database;
        }

        public string TipoBancoDeDados { get; }
        public string CaminhoBancoDeDados { get; }
        public string Servidor { get; }
        public string Database { get; }
        public bool IsArquivo { get; }
    }
}
