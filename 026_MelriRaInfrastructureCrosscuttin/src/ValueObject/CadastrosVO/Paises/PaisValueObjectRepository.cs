using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises
{
    /// <summary>
    /// The countries the registrations offer.
    /// </summary>
    public class PaisValueObjectRepository : ValueObjectRepository<Pais>
    {
        /// <summary>
        /// Brazil, the country of every state and of the documents' parties unless they are abroad.
        /// </summary>
        public static Pais Brasil => new Pais(1058, "Brasil", "BR");

        /// <summary>
        /// The countries by BACEN code. The BACEN table of other countries is not in the source: only
        /// Brazil is listed.
        /// </summary>
        public override IReadOnlyCollection<Pais> Dados => new List<Pais> { Brasil };
    }
}
