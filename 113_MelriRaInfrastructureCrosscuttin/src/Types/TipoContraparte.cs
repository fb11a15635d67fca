/*
 * Lists the counterparty kinds of an entry; members 1 to 5 carry a Portuguese Descricao label.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types
{
    /// <summary>
    /// Representa o tipo de contraparte do lançamento.
    /// </summary>
    public enum TipoContraparte
    {
        [Descricao("Condômino")]
        Condomino = 1,

        [Descricao("Arrendador")]
        Arrendados = 2,

        [Descricao("Parceiro")]
        Parceiro = 3,

        [Descricao("Comodante")]
        Comodante = 4,

        [Descricao("Outros")]
        Outros = 5,
        /// <summary>
        /// Zero, the default of any unassigned field, has no label.
        /// </summary>
        Nenhum = 0
    }
}
