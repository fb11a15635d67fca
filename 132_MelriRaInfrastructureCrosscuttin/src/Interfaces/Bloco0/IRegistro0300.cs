/*
 * Contract implemented by Registro0300Default. Its COD_IND_BEM is the lookup key for
 * ObterRegistro0300, and NR_PARC is nullable while the other values are reference or enum types.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0300 : IRegistro
    {
        string COD_IND_BEM { get; set; }

        IdentificacaoDoTipoDeMercadoria IDENT_MERC { get; set; }

        string DESCR_ITEM { get; set; }

        string COD_PRNC { get; set; }

        string COD_CTA { get; set; }

        int? NR_PARC { get; set; }
    }
}
