using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// The instalment situations the payables and receivables searches offer.
    /// </summary>
    public class SituacaoValueObjectRepository : ValueObjectRepository<Situacao>
    {
        public override IReadOnlyCollection<Situacao> Dados => new List<Situacao>
        {
            new Pendente(), new Atrasada(), new Quitada(), new Estornada(), new Tudo(), new Cancelada()
        };
    }
}
