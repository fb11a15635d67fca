/*
 * Holds IdEstrangeiro, starting as an empty string. KnownType admits the null subtype in
 * serialization, and that subtype always reads empty.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(EstrangeiroDtoNull))]
    public class EstrangeiroDto
    {
        private string _idEstrangeiro = string.Empty;
        public virtual string IdEstrangeiro
        {
            get => _idEstrangeiro;
            set => _idEstrangeiro = value;
        }
    }

    public class EstrangeiroDtoNull : EstrangeiroDto
    {
        /// <summary>
        /// The setter stays inherited, so assigned values are stored but never read back through
        /// this override.
        /// </summary>
        public override string IdEstrangeiro => string.Empty;
    }
}
