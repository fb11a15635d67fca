/*
 * Holds a sequence of InformacaoOticaDto. Both classes start with an empty list of
 * InformacaoOticaDtoNull, and the null object ignores assignments and returns a new empty list on
 * every read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class PacienteDtoNull : PacienteDto
    {
        public override IEnumerable<InformacaoOticaDto> InformacoesOticas => new List<InformacaoOticaDtoNull>();

        public PacienteDtoNull()
        {
        }
    }

    [KnownType(typeof(PacienteDtoNull))]
    public class PacienteDto
    {
        /// <summary>
        /// The assignment relies on IEnumerable covariance over a list of the derived null type.
        /// </summary>
        private IEnumerable<InformacaoOticaDto> _informacoesOticas = new List<InformacaoOticaDtoNull>();

        public virtual IEnumerable<InformacaoOticaDto> InformacoesOticas
        {
            get => _informacoesOticas;
            set => _informacoesOticas = value;
        }
    }
}
