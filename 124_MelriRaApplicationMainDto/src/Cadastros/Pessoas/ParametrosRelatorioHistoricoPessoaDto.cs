/*
 * Holds the options for one person's history report: the person reference and five independent
 * flags, each false by default, that choose which sections are produced.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class ParametrosRelatorioHistoricoPessoaDto
    {
        public string PessoaReferencia { get; set; } = string.Empty;

        public bool GerarMovimentacoes { get; set; }
        public bool GerarRecebimentosPendentes { get; set; }
        public bool GerarRecebimentosQuitados { get; set; }
        public bool GerarPagamentosPendentes { get; set; }
        public bool GerarPagamentosQuitados { get; set; }
    }
}
