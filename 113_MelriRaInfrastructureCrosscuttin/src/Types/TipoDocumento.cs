/*
 * Lists the document types backing an entry; values 1 to 6 each carry a Portuguese Descricao
 * label.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types
{
    /// <summary>
    /// Representa o tipo de documento do lançamento.
    /// </summary>
    public enum TipoDocumento
    {
        /// <summary>
        /// No member is 0, so a default-initialised field holds a value outside the named ones.
        /// </summary>
        [Descricao("Nota Fiscal")]
        NotaFiscal = 1,

        [Descricao("Fatura")]
        Fatura = 2,

        [Descricao("Recibo")]
        Recibo = 3,

        [Descricao("Contrato")]
        Contrato = 4,

        [Descricao("Folha de Pagamento")]
        FolhaPagamento = 5,

        [Descricao("Outros")]
        Outros = 6
    }
}
