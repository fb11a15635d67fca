using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K275: CORREÇÃO DE APONTAMENTO PARA O ITEM DO CO-PRODUTO GERADO
    /// </summary>
    public class RegistroK275Default : Registro, IRegistroK275
    {
        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                // This literal is the first field of every line this record writes.
                return "K275";
            }
        }

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                // Recurring occurrence, so a K270 parent may carry many K275 children.
                return TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Código do item no campo 02 do registros 0200 ou K200
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Campo 03 - Quantidade a ser creditada/debitada no estoque. 
        /// O resultado final das quantidades informadas nos campos 03 e 
        /// 04 determinará se o ajuste será id acréscimo ou redução no estoque
        /// </summary>
        public decimal QTD_COR_POS { get; set; }

        /// <summary>
        /// Campo 04 - Quantidade a ser debitada/creditada no estoque. 
        /// O resultado final das quantidades informadas nos campos 03 e 
        /// 04 determinará se o ajuste será id acréscimo ou redução no estoque
        /// </summary>
        public decimal QTD_COR_NEG { get; set; }

        /// <summary>
        /// Código do item do campo 02 quando o correção for de insumo consumido em virtude de substituição de insumo
        /// </summary>
        public string COD_INS_SUBST { get; set; }

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // Both quantities are written with 6 decimals, positive before negative, followed by
            // the substitute input code in 60 characters.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD_COR_POS.FormatarNumericoSpedFiscal(0, 6, true)
                + QTD_COR_NEG.FormatarNumericoSpedFiscal(0, 6, true)
                + COD_INS_SUBST.FormatarAlfanumericoSpedFiscal(60, true, true)
                + Formatos.Delimitador)
                .Trim();
        }
    }
}
