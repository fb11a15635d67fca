/*
 * Scale models with fixed numeric codes 0 to 5. Each member except Micheletti carries a Descricao
 * attribute holding its display text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public enum Balanca
    {
        [Descricao("Filizola")]
        Filizola = 0,

        [Descricao("Alnolor")]
        Alnolor = 1,

        [Descricao("Urano Top")]
        UranoTop = 2,

        [Descricao("Urano Maximus e Topmax")]
        UranoMaximusETopmax = 3,

        [Descricao("Elgin")]
        Elgin = 4,
        Micheletti = 5
    }
}
