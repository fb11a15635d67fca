using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K220: DE E PARA DE PRODUTO
    /// </summary>
    public class RegistroK220Default : Registro, IRegistroK220
    {
        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                // This literal is the first field of every line this record writes.
                return "K220";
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
        /// Data da movimentação
        /// </summary>
        public DateTime DT_MOV { get; set; }

        /// <summary>
        /// Código do item no campo 02 do registros 0200 ou K200
        /// </summary>
        public string COD_ITEM_ORI { get; set; }

        /// <summary>
        /// Código do item no campo 02 do registros 0200 ou K200
        /// </summary>
        public string COD_ITEM_DEST { get; set; }

        /// <summary>
        /// Quantidade do item de origem
        /// </summary>
        public decimal QTD_ORI { get; set; }

        /// <summary>
        /// Quantidade do item de destino
        /// </summary>
        public decimal? QTD_DEST { get; set; }

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // QTD_DEST is left out here, so this default layout writes five fields. The version
            // 012 subclass appends it as field 06.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + DT_MOV.FormatarDataSpedFiscal()
                + COD_ITEM_ORI.FormatarAlfanumericoSpedFiscal(60, true, true)
                + COD_ITEM_DEST.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD_ORI.FormatarNumericoSpedFiscal(0, 6, true)
                + Formatos.Delimitador)
                .Trim();
        }
    }

    /// <summary>
    /// Registro K220: DE E PARA DE PRODUTO
    /// </summary>
    /// <remarks>
    /// Acrescentado campo 06 (QTD_DEST) conforme tabela versão 012
    /// </remarks>
    public class RegistroK220Versao012 : RegistroK220Default
    {
        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // The base line already ends with the delimiter, so QTD_DEST and a final delimiter are
            // appended after it. This result is not trimmed again. The extra false argument lets
            // the nullable value go through the formatter when it is empty.
            return (
                 base.Layout()
                + QTD_DEST.FormatarNumericoSpedFiscal(0, 6, true, false)
                + Formatos.Delimitador);
        }
    }
}
