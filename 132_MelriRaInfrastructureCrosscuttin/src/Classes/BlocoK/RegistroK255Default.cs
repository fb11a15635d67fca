using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K255: INSUMOS CONSUMIDOS
    /// </summary>
    public class RegistroK255Default : Registro, IRegistroK255
    {
        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                // This literal is the first field of every line this record writes.
                return "K255";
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
        /// Data da realização da produção/fabricação no estabelecimento de destino
        /// </summary>
        public DateTime DT_CONS { get; set; }

        /// <summary>
        /// Código do item no campo 02 do registros 0200 ou K200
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
            // This has the same field shape as K235, except that the date is DT_CONS.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + DT_CONS.FormatarDataSpedFiscal()
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD.FormatarNumericoSpedFiscal(0, 6, true)
                + COD_INS_SUBST.FormatarAlfanumericoSpedFiscal(60, true, true)
                + Formatos.Delimitador)
                .Trim();
        }
    }
}
