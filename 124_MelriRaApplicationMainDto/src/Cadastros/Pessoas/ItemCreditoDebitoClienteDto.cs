/*
 * Holds one entry as plain settable properties: a person's reference, name and phone, a decimal
 * value, flags for manual entry, cancellation, account movement and receivable generation, and
 * descriptive text fields. Every string starts empty, so a fresh object has no null text.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class ItemCreditoDebitoClienteDto : EntityBaseDto
    {
        public string PessoaReferencia { get; set; } = string.Empty;

        public string PessoaNome { get; set; } = string.Empty;

        public string PessoaTelefone { get; set; } = string.Empty;

        public decimal Valor { get; set; }

        public bool Manual { get; set; }

        public bool Cancelado { get; set; }

        public string Origem { get; set; } = string.Empty;

        public string Observacao { get; set; } = string.Empty;

        public string DescricaoTipoSegmentacao { get; set; } = string.Empty;

        public bool MovimentoConta { get; set; }

        /// <summary>
        /// GerarRecebimento and DescricaoRecebimento are independent, so setting the flag does not
        /// require a description.
        /// </summary>
        public bool GerarRecebimento { get; set; }

        public string DescricaoRecebimento { get; set; } = string.Empty;

        public string Documento { get; set; } = string.Empty;

        public string ParcelaReferencia { get; set; } = string.Empty;
    }
}
