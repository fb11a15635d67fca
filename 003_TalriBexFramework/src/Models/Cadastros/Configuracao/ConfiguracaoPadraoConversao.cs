/*
 * Plain settings holder for a conversion run: the source system and database location, flags
 * choosing which data groups to convert, and the target server address, port and company id. It
 * carries no serialization attributes.
 */
namespace TalriBex.Framework.Models.Cadastros.Configuracao
{
    public class ConfiguracaoPadraoConversao
    {
        public string SistemaOrigem { get; set; }

        public string IpBancoDeDadosDeOrigem { get; set; }

        public string CaminhoBancoDeDadosDeOrigem { get; set; }

        public bool ConverterPessoas { get; set; }

        public bool ConverterProdutosServicos { get; set; }

        public bool ConverterMovimentacoesDeEntradasESaidas { get; set; }

        public bool ConverterMovimentacoesFinanceiras { get; set; }

        public string IpServidor { get; set; }

        public int PortaServidor { get; set; }

        public long IdEmpresa { get; set; }
    }
}
