using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// The values of FinalidadeEmissaoNFe, found by their code.
    /// </summary>
    public static class FinalidadesEmissaoNFe
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<FinalidadeEmissaoNFe> Dados => new FinalidadeEmissaoNFe[]
        {
            new NFeNormal(), new NFeComplementar(), new NFeAjuste(), new DevolucaoMercadoria(),
            new NotaCredito(), new NotaDebito()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static FinalidadeEmissaoNFe ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
