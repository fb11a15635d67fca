/*
 * Carries one movement item during a partial import: its original and imported quantities, the
 * stock to import into, the available stock, and whether the import quantity may be edited. Both
 * stock fields start as EstoqueDtoNull rather than null, and editing is allowed by default.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MovimentacaoImportacaoParcialDto
    {
        public long NumeroMovimentacao { get; set; }
        public string Id { get; set; } = string.Empty;
        public int NumeroItem { get; set; }
        public string DescricaoProdutoServico { get; set; } = string.Empty;
        public string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
        public decimal QuantidadeOriginal { get; set; }
        public decimal QuantidadeImportada { get; set; }
        public EstoqueDto EstoqueImportar { get; set; } = new EstoqueDtoNull();
        public EstoqueDto EstoqueDisponivel { get; set; } = new EstoqueDtoNull();
        public bool PodeAlterarQuantidadeImportar { get; set; } = true;
    }
}
