using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K260: ITENS PRODUZIDOS
    /// </summary>
    public class RegistroK260Default : Registro, IRegistroK260
    {
        #region CONSTRUTOR
        /// <summary>
        /// Construtor
        /// </summary>
        public RegistroK260Default()
        {
            // The K265 list starts empty, so Contador and the Adicionar methods work before any
            // child is added.
            RegistroK265 = new List<IRegistroK265>();
        }
        #endregion

        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                return "K260";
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
        /// Written as the second field in 30 characters, directly after REG.
        /// </summary>
        public string COD_OP_OS { get; set; }

        public string COD_ITEM { get; set; }

        public DateTime DT_SAIDA { get; set; }

        public decimal QTD_SAIDA { get; set; }

        /// <summary>
        /// DT_RET is a non-nullable DateTime, so it always goes to the date formatter with a value,
        /// even if it was never set.
        /// </summary>
        public DateTime DT_RET { get; set; }

        public decimal QTD_RET { get; set; }

        #region REGISTROS FILHOS
        /// <summary>
        /// Registros filhos K265
        /// </summary>
        public List<IRegistroK265> RegistroK265 { get; set; }
        
        /// <summary>
        /// Cria um registro filho do tipo K265 
        /// </summary>        
        public IRegistroK265 CriarRegistroK265()
        {
            // This creates the child without attaching it. Call AdicionarRegistroK265 to add it.
            return new RegistroK265Default();
        }
        /// <summary>
        /// Adiciona do registro filho K265 
        /// </summary>        
        public void AdicionarRegistroK265(IRegistroK265 registroK265)
        {
            RegistroK265.Add(registroK265);
        }
        /// <summary>
        /// Adiciona do registro filho K265 
        /// </summary>        
        public void AdicionarRegistroK265(IEnumerable<IRegistroK265> registrosK265)
        {
            RegistroK265.AddRange(registrosK265);
        }
        #endregion

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // The output order differs from the order of the properties' other uses: the code
            // comes first, then item, exit date and quantity, then return date and quantity.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + COD_OP_OS.FormatarAlfanumericoSpedFiscal(30, true, true)
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + DT_SAIDA.FormatarDataSpedFiscal()
                + QTD_SAIDA.FormatarNumericoSpedFiscal(0, 6, true)
                + DT_RET.FormatarDataSpedFiscal()
                + QTD_RET.FormatarNumericoSpedFiscal(0, 6, true)
                + Formatos.Delimitador)
                .Trim();
        }

        /// <summary>
        /// Contador de linhas do registro mais o filho
        /// </summary>
        public override int Contador
        {
            get
            {
                // The total is this record's lines plus the sum of the K265 children's counts. A
                // null list adds 0.
                return base.Contador
                    + (RegistroK265 != null ? RegistroK265.Sum(r => r.Contador) : 0);
            }
        }
    }
}
