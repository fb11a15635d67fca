/*
 * Represents an E500 record with a list of E510 children and an optional E520 child. Its own line
 * holds only the period indicator and two dates. Contador combines its own count with the count of
 * every child, so the block total reflects the whole subtree.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using System;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE500Default : Registro, IRegistroE500
    {
        public RegistroE500Default()
        {
            // The list is created here so AdicionarRegistroE510 can be called on a new instance
            // without a null check.
            RegistroE510 = new List<IRegistroE510>();
        }

        public PeriodoDeApuracaoDoIpi IND_APUR { get; set; }

        public DateTime DT_INI { get; set; }

        public DateTime DT_FIN { get; set; }

        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "E500";

        public List<IRegistroE510> RegistroE510 { get; set; }

        public IRegistroE510 CriarRegistroE510()
        {
            // Only builds and returns a new E510; it is not added to the list. The caller must
            // pass it to AdicionarRegistroE510, whereas CriarRegistroE520 assigns its result
            // directly.
            return new RegistroE510Default();
        }

        public void AdicionarRegistroE510(IRegistroE510 registroE510)
        {
            // Duplicates are not filtered, so adding the same instance twice counts it twice in
            // Contador.
            RegistroE510.Add(registroE510);
        }

        public IRegistroE520 RegistroE520 { get; set; }

        public void CriarRegistroE520()
        {
            RegistroE520 = new RegistroE520Default();
        }

        public override string Layout()
        {
            string linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            // The enum's integer value is written at width 1.
            linha += Formatos.FormatarAlfanumericoSpedFiscal((int)IND_APUR, 1);
            linha += Formatos.FormatarDataSpedFiscal(DT_INI);
            linha += Formatos.FormatarDataSpedFiscal(DT_FIN);

            linha += Formatos.Delimitador;

            return linha.Trim();
        }

        /// <summary>
        /// A null list or a null E520 contributes 0. With two E510 records counting 1 each and no
        /// E520, the total is base.Contador + 2.
        /// </summary>
        public override int Contador => base.Contador
            + (RegistroE510 == null ? 0 : RegistroE510.Sum(r => r.Contador))
            + (RegistroE520 == null ? 0 : RegistroE520.Contador);
    }
}
