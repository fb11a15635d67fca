/*
 * Represents the optional 1900 record, which owns a list of 1910 child records. A caller creates a
 * child with CriarRegistro1910, fills it, and then attaches it with AdicionarRegistro1910.
 * Creating a child alone does not attach it. Contador counts this record plus every attached
 * child's subtree.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1900Default : Registro, IRegistro1900
    {
        /// <summary>
        /// The list starts empty, so AdicionarRegistro1910 and Contador work on a new instance
        /// without a null check.
        /// </summary>
        public Registro1900Default()
        {
            Registro1910 = new List<IRegistro1910>();
        }
        #region Implementação IRegistro

        public override string REG { get { return "1900"; } }
        public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Opcional; } }

        #endregion

        #region Campos do Registro

        public IndicadorOutraOperacaoICMS IND_APUR_ICMS { get; set; }

        public string DESCR_COMPL_OUT_APUR { get; set; }

        public List<IRegistro1910> Registro1910 { get; set; }

        #endregion

        #region Implementações para o objeto

        public IRegistro1910 CriarRegistro1910()
        {
            return new Registro1910Default();
        }

        public void AdicionarRegistro1910(IRegistro1910 registro1910)
        {
            Registro1910.Add(registro1910);
        }

        public override string Layout()
        {
            // IND_APUR_ICMS is written as the integer value of its enum, followed by the
            // description with size 255.
            return (string.Empty +
              REG.FormatarAlfanumericoSpedFiscal(4) +
              ((int)IND_APUR_ICMS).FormatarAlfanumericoSpedFiscal(1) +
              DESCR_COMPL_OUT_APUR.FormatarAlfanumericoSpedFiscal(255) +
               Types.Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            // Two attached 1910 children with counts 3 and 2 give base.Contador plus 5; a list set
            // to null counts as 0.
            get { return base.Contador + (Registro1910?.Sum(r => r.Contador) ?? 0); }
        }
        #endregion
    }
}
