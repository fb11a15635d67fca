namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// A nature of operation (natOp of the NF-e): the fixed ones of this library and those a
    /// company registers.
    /// </summary>
    public interface INaturezaOperacao
    {
        long Codigo { get; }

        string Descricao { get; }

        TipoBaseNaturezaOperacao TipoBaseNaturezaOperacao { get; }

        bool Ativo { get; }
    }
}
