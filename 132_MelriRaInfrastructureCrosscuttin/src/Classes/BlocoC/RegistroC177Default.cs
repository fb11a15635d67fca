/*
 * Models a C177 record that carries a single additional item information code, written after the
 * record code as a delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC177Default : Registro, IRegistroC177
    {
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        public override string REG
        {
            get
            {
                return "C177";
            }
        }

        /// <summary>
        /// Not validated: a null or empty code is passed to the formatter unchanged, with width 8.
        /// </summary>
        public virtual string COD_INF_ITEM
        {
            get;set;
        }

        public override string Layout()
        {
            var layout = Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                         Formatos.FormatarAlfanumericoSpedFiscal(COD_INF_ITEM, 8, true, true) +
                         Formatos.Delimitador;

            return layout.Trim();
        }
    }
}
