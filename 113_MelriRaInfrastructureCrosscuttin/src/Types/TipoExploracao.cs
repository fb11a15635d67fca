/*
 * Lists the exploration types of an entry; values 1 to 6 carry Portuguese Descricao labels.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types
{
    /// <summary>
    ///     Representa o tipo de exploração do lançamento.
    /// </summary>
    public enum TipoExploracao
    {
        [Descricao("Exploração individual")]
        ExploracaoIndividual = 1,

        [Descricao("Condomínio")]
        Condominio = 2,

        [Descricao("Imóvel arrendado")]
        ImovelArrendado = 3,

        [Descricao("Parceria")]
        Parceria = 4,

        [Descricao("Comodato")]
        Comodato = 5,

        [Descricao("Outros")]
        Outros = 6,
        /// <summary>
        /// Zero is the default for an unassigned field and, unlike the other members, has no label.
        /// </summary>
        NaoPreenchido = 0
    }
}
