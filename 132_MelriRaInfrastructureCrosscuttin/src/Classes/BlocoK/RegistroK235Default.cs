using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K235: INSUMOS CONSUMIDOS
    /// </summary>
    public class RegistroK235Default : Registro, IRegistroK235
    {
        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                // This literal is the first field of every line this record writes.
                return "K235";
            }
        }

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Data da saída do insumo
        /// </summary>
        public DateTime DT_SAIDA { get; set; }

        /// <summary>
        /// Código do item no campo 02 do registros 0200 ou K200.
        /// </summary>
        public string COD_ITEM { get; set; }
        
        /// <summary>
        /// Quantidade de saída
        /// </summary>
        public decimal QTD { get; set; }

        /// <summary>
        /// Código do item do campo 02 quando o item em questão foi substituído
        /// </summary>
        public string COD_INS_SUBST { get; set; }

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // COD_INS_SUBST is written last and is passed through the same alphanumeric formatter.
            // An unset value goes to that formatter as null.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + DT_SAIDA.FormatarDataSpedFiscal()
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD.FormatarNumericoSpedFiscal(0, 6, true)
                + COD_INS_SUBST.FormatarAlfanumericoSpedFiscal(60, true, true)
                + Formatos.Delimitador)
                .Trim();
        }
    }
}
