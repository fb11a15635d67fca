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
    /// Registro K230: ITENS PRODUZIDOS
    /// </summary>
    public class RegistroK230Default : Registro, IRegistroK230
    {
        #region CONSTRUTOR
        /// <summary>
        /// Construtor
        /// </summary>
        public RegistroK230Default()
        {
            // The K235 list starts empty, so Contador and the Adicionar methods work before any
            // child is added.
            RegistroK235 = new List<IRegistroK235>();
        }
        #endregion

        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                return "K230";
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
        /// Data de início das operações que geraram a produção
        /// Todos os registros K230 devem ter identificação do período que foram gerados, 
        /// o que é realizado no preenchimento dos campos 02 e 03.
        /// </summary>
        public DateTime DT_INI_OP { get; set; }

        /// <summary>
        /// Data de término das operações que geraram a produção
        /// Todos os registros K230 devem ter identificação do período que foram gerados, o que é realizado 
        /// no preenchimento dos campos 02 e 03.
        /// </summary>
        public DateTime DT_FIN_OP { get; set; }

        /// <summary>
        /// Código de Identificação da Ordem de Produção no campo 02 do registros K200
        /// </summary>
        public string COD_DOC_OP { get; set; }

        /// <summary>
        /// Código do item no campo 02 do registro 0200
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Quantidade produzida/fabricada
        /// </summary>
        public decimal QTD_ENC { get; set; }

        #region REGISTROS FILHOS

        /// <summary>
        /// Registros filhos K235
        /// </summary>
        public List<IRegistroK235> RegistroK235  { get; set; }
        
        /// <summary>
        /// Cria um registro filho do tipo K235 
        /// </summary>        
        public IRegistroK235 CriarRegistroK235()
        {
            // This creates the child without attaching it. Call AdicionarRegistroK235 to include
            // it in the output and in the count.
            return new RegistroK235Default();
        }
        /// <summary>
        /// Adiciona do registro filho K235 
        /// </summary>        
        public void AdicionarRegistroK235(IRegistroK235 registroK235)
        {   
            RegistroK235.Add(registroK235);
        }
        /// <summary>
        /// Adiciona do registro filho K235 
        /// </summary>        
        public void AdicionarRegistroK235(IEnumerable<IRegistroK235> registrosK235)
        {
            RegistroK235.AddRange(registrosK235);
        }

        #endregion

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // Field order is REG, the two operation dates, the order code in 30 characters, the
            // item code in 60, and the quantity with 6 decimals. A trailing delimiter closes the
            // line before the trim.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + DT_INI_OP.FormatarDataSpedFiscal()
                + DT_FIN_OP.FormatarDataSpedFiscal()
                + COD_DOC_OP.FormatarAlfanumericoSpedFiscal(30, true, true)
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD_ENC.FormatarNumericoSpedFiscal(0, 6, true)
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
                // The count is this record's own lines plus the count of every K235 child. With
                // two children each counting 1, the total is base plus 2. A null list adds nothing
                // instead of throwing.
                return base.Contador
                    + (RegistroK235 != null ? RegistroK235.Sum(r => r.Contador) : 0);
            }
        }
    }
}
