/*
 * Base for the mandatory PAF-ECF identification record: Layout joins the record code from REG with
 * the laudo, name and version, each fitted by Formatos.FormatarAlfanumericoPafEcf to widths 2, 10,
 * 50 and 10. Derived records supply REG, and the three properties must be set before Layout is
 * called.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Formatos = MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.Formatos;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public abstract class RegistroIdentificacaoPafEcfBase : Registro, IRegistroIdentificacaoPafEcfBase
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia { get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; } }

        public string LaudoDoPafEcf { get; set; }

        public string NomeDoPafEcf { get; set; }

        public string VersaoDoPafEcf { get; set; }

        public override string Layout()
        {
            // Only the three data fields go through HelperString.RemoverAcentos and are formatted
            // with true as the third argument; the REG code is formatted with false and its
            // accents are left as they are.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false)
                                            + HelperString.RemoverAcentos(Formatos.FormatarAlfanumericoPafEcf(LaudoDoPafEcf, 10, true), false)
                                            + HelperString.RemoverAcentos(Formatos.FormatarAlfanumericoPafEcf(NomeDoPafEcf, 50, true), false)
                                            + HelperString.RemoverAcentos(Formatos.FormatarAlfanumericoPafEcf(VersaoDoPafEcf, 10, true), false);
        }
    }
}
