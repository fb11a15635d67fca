using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum.ProgramasAplicativosFiscais
{
    /// <summary>
    /// Working mode of the fiscal application (PAF) of a terminal.
    /// </summary>
    public enum ModoFuncionamento
    {
        [Descricao("EAD")]
        EAD = 0,
        [Descricao("Produção")]
        Producao = 1,
        [Descricao("Avançado")]
        Avancado = 2
    }
}
