/*
 * Plain report row, without data-contract attributes, that pairs a company and a movement item
 * with its CFOP, total and FCP figures. The FCP percentage, base and value are stored
 * independently, and nothing here checks that they agree.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemMovimentadoTributacaoFcpDto
    {
        public string Empresa { get; set; } = string.Empty;
        public string CnpjEmpresa { get; set; } = string.Empty;
        public string CodigoInterno { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public long NumeroMovimentacao { get; set; }
        public int Cfop { get; set; }
        public decimal Total { get; set; }
        public decimal PercentualFcp { get; set; }
        public decimal ValorFcp { get; set; }
        public decimal BaseCalculoFcp { get; set; }
        public decimal ValorIcms { get; set; }
    }
}
