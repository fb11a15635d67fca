using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.File
{
    /// <summary>
    /// The IBPT tax table: one list of lines per state, keyed by the state's code.
    /// </summary>
    public interface IIBPTFile
    {
        string Arquivo { get; }

        IReadOnlyDictionary<string, string[]> Read();

        void UpdateRecord(string siglaUf, string codigo, bool nbs, string data);
    }
}
