/*
 * Carries the data of one card-machine transaction. Every reference-typed property starts as an
 * empty string or a null-object instance, so a new instance holds no null references.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class InformacaoTransacaoPosDto
    {
        /// <summary>
        /// Starts as the PessoaDtoNull placeholder rather than null.
        /// </summary>
        public PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
        public string Descricao { get; set; } = string.Empty;
        public bool Debito { get; set; }
        public decimal Valor { get; set; }
        public string CodigoAutorizacao { get; set; } = string.Empty;
        public string CodigoPagamentoNsu { get; set; } = string.Empty;
        public TaxaDto Taxa { get; set; } = new TaxaDtoNull();
    }
}
