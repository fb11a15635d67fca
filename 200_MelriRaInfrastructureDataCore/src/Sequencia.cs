using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// A named counter of the Sequencia collection: the Id names what is counted (usually a type
    /// name) and Contador holds the last number given, which the repositories raise atomically.
    /// </summary>
    public class Sequencia : ISequentialEntity
    {
        public string Id { get; set; }

        public long Contador { get; set; }

        public IReadOnlyCollection<string> InformacoesPesquisa => new List<string>();
    }
}
