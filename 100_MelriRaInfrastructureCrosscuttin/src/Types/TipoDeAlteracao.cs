using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    /// <summary>
    /// Change kind written as A, E or I.
    /// </summary>
    public enum TipoDeAlteracao
    {
        [Descricao("A")]
        Alteracao = 0,
        [Descricao("E")]
        Exclusao = 1,
        [Descricao("I")]
        Inclusao = 2
    }
}
