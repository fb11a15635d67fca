using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// The CSTs of IPI, of incoming (00 to 49) and outgoing (50 to 99) operations.
    /// </summary>
    public class CSTIPIValueObjectRepository : ValueObjectRepository<CSTIPI>
    {
        public override IReadOnlyCollection<CSTIPI> Dados => new List<CSTIPI>
        {
            new CSTIPI00(), new CSTIPI01(), new CSTIPI02(), new CSTIPI03(), new CSTIPI04(),
            new CSTIPI05(), new CSTIPI49(), new CSTIPI50(), new CSTIPI51(), new CSTIPI52(),
            new CSTIPI53(), new CSTIPI54(), new CSTIPI55(), new CSTIPI99()
        };
    }
}
