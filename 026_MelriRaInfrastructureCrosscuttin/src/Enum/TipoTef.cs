/*
 * Lists the TEF managers a terminal can choose for card payments. Each member has a fixed number
 * and a Descricao text from the imported Attribute namespace, and that text may differ from the
 * member name (Sitef has "SiTef").
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// TEF manager that a terminal uses for card payments; NaoDefinido means none.
    /// </summary>
    public enum TipoTef
    {
        /// <summary>
        /// The value 0 is the enum default, so a terminal with no stored choice reads as
        /// NaoDefinido.
        /// </summary>
        [Descricao("Não definido")]
        NaoDefinido = 0,
        [Descricao("SiTef")]
        Sitef = 1,
        [Descricao("Cielo LIO")]
        CieloLio = 2,
        [Descricao("Cappta")]
        Cappta = 3,
        [Descricao("Pixpg")]
        Pixpg = 4,
        [Descricao("Elgin")]
        Elgin = 5,
        [Descricao("Dialpg")]
        Dialpg = 6,
        [Descricao("Comnect")]
        Comnect = 7,
        [Descricao("Destaxa")]
        Destaxa = 8,
        [Descricao("Auttar")]
        Auttar = 9
    }
}
