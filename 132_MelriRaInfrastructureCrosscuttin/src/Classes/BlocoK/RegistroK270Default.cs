using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K270: CORREÇÃO DE APONTAMENTO
    /// </summary>
    public class RegistroK270Default : Registro, IRegistroK270
    {
        #region CONSTRUTOR
        /// <summary>
        /// Construtor
        /// </summary>
        public RegistroK270Default()
        {
            // The K275 list starts empty, so Contador and the Adicionar methods work before any
            // child is added.
            RegistroK275 = new List<IRegistroK275>();
        }
        #endregion

        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                // This literal is the first field of every line this record writes.
                return "K270";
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
        /// Data inicial do período de apuração corrigido
        /// </summary>
        public DateTime DT_INI_AP { get; set; }

        /// <summary>
        /// Data final do período de apuração corrigido
        /// </summary>
        public DateTime DT_FIN_AP { get; set; }

        /// <summary>
        /// Código no campo 02 do registro K200 utilizado para identificar a produção
        /// </summary>
        public string COD_OP_OS { get; set; }

        /// <summary>
        /// Código do item no campo 02 do registros 0200 ou K200
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Campo 06 - Quantidade a ser creditada/debitada no estoque 
        /// </summary>
        public decimal QTD_COR_POS { get; set; }

        /// <summary>
        /// Campo 07 - Informar a quantidade a ser debitada/creditada no estoque 
        /// </summary>
        public decimal QTD_COR_NEG { get; set; }

        /// <summary>
        /// Campo 08 - Origem da correção
        /// </summary>
        public int ORIGEM { get; set; }

        #region REGISTROS FILHOS

        /// <summary>
        /// Registros filhos K275
        /// </summary>
        public List<IRegistroK275> RegistroK275 { get; set; }

        /// <summary>
        /// Cria um registro filho do tipo K275 
        /// </summary>        
        public IRegistroK275 CriarRegistroK275()
        {
            // This creates the child without attaching it. Call AdicionarRegistroK275 to add it.
            return new RegistroK275Default();
        }
        /// <summary>
        /// Adiciona do registro filho K275 
        /// </summary>        
        public void AdicionarRegistroK275(IRegistroK275 registroK275)
        {
            RegistroK275.Add(registroK275);
        }

        /// <summary>
        /// Adiciona do registro filho K275 
        /// </summary>        
        public void AdicionarRegistroK275(IEnumerable<IRegistroK275> registrosK275)
        {
            RegistroK275.AddRange(registrosK275);
        }
        #endregion

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // Both correction quantities are written in the order positive, then negative. ORIGEM
            // goes last, as a single character, before the closing delimiter.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + DT_INI_AP.FormatarDataSpedFiscal()
                + DT_FIN_AP.FormatarDataSpedFiscal()
                + COD_OP_OS.FormatarAlfanumericoSpedFiscal(30, true, true)
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD_COR_POS.FormatarNumericoSpedFiscal(0, 6, true)
                + QTD_COR_NEG.FormatarNumericoSpedFiscal(0, 6, true)
                + ORIGEM.FormatarAlfanumericoSpedFiscal(1)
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
                // The count is this record's own lines plus each K275 child's count. For example,
                // 2 children give base plus 2. A null list adds 0.
                return base.Contador
                    + (RegistroK275 != null ? RegistroK275.Sum(r => r.Contador) : 0);
            }
        }
    }
}
