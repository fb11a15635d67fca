using System;

namespace MelriRa.Infrastructure.Crosscutting.Model.Industrias
{
    /// <summary>
    /// A holiday, which the production schedule skips: its name and the days it covers, every year
    /// when Anualmente.
    /// </summary>
    public interface IFeriado
    {
        string Descricao { get; }

        DateTime DataInicial { get; }

        DateTime DataFinal { get; }

        bool Anualmente { get; }
    }
}
