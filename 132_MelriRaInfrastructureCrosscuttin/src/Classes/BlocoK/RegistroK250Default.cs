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
    /// Registro K250: PRODUção EM PROCESSO
    /// </summary>
    public class RegistroK250Default : Registro, IRegistroK250
    {
        #region CONSTRUTOR
        /// <summary>
        /// Construtor
        /// </summary>
        public RegistroK250Default()
        {
            // The K255 list starts empty, so Contador and the Adicionar methods work before any
            // child is added.
            RegistroK255 = new List<IRegistroK255>();
        }
        #endregion

        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                return "K250";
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
        /// Data da produção do item
        /// </summary>
        public DateTime DT_PROD { get; set; }

        /// <summary>
        /// Código do item no campo 02 do registros 0200 ou K200
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Quantidade produzida
        /// </summary>
        public decimal QTD { get; set; }

        #region REGISTROS FILHOS
        /// <summary>
        /// Registros filhos K255
        /// </summary>
        public List<IRegistroK255> RegistroK255 { get; set; }

        /// <summary>
        /// Cria um registro filho do tipo K255 
        /// </summary>        
        public IRegistroK255 CriarRegistroK255()
        {
            // This creates the child without attaching it. Call AdicionarRegistroK255 to include
            // it in the output and in the count.
            return new RegistroK255Default();
        }
        /// <summary>
        /// Adiciona do registro filho K255 
        /// </summary>        
        public void AdicionarRegistroK255(IRegistroK255 registroK255)
        {
            RegistroK255.Add(registroK255);
        }
        /// <summary>
        /// Adiciona do registro filho K255 
        /// </summary>        
        public void AdicionarRegistroK255(IEnumerable<IRegistroK255> registrosK255)
        {
            RegistroK255.AddRange(registrosK255);
        }
        #endregion

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // Field order is REG, the production date, the item code in 60 characters, and the
            // quantity with 6 decimals, followed by the closing delimiter.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + DT_PROD.FormatarDataSpedFiscal()
                + COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true)
                + QTD.FormatarNumericoSpedFiscal(0, 6, true)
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
                // The total adds each K255 child's own count. For example, 3 children each
                // counting 1 give base plus 3. A null list contributes 0.
                return base.Contador
                    + (RegistroK255 != null ? RegistroK255.Sum(r => r.Contador) : 0);
            }
        }
    }
}
