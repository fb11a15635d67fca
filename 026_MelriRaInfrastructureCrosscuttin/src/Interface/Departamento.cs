using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public enum Departamento
    {
        [Descricao("Único")]
        Unico = 0,
        [Descricao("De acordo com o subgrupo")]
        Subgrupo = 1,
        Todos = 2
    }
}
