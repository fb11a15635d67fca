namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of person of a document's party: individual, company or foreign.
    /// </summary>
    public enum TipoPessoa
    {
        PessoaFisica = 0,
        PessoaJuridica = 1,
        PessoaEstrangeira = 2
    }
}
