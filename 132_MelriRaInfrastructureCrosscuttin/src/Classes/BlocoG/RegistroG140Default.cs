/*
 * Models the optional G140 item register, which holds an item number, item code, quantity, unit
 * and four applied ICMS amounts. COD_ITEM and UNID record an error in Erros when they are read
 * while blank. Layout writes every field in a fixed order. The register has no children, so its
 * Contador is the inherited one.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoG
{
    public class RegistroG140Default: Registro, IRegistroG140
    {
        #region IRegistroG140

        private string _codItem;
        private string _unid;
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override string REG
        {
            get { return "G140"; }
        }

        public virtual int NUM_ITEM { get; set; }

        public virtual string COD_ITEM
        {
            get
            {
                // Blank means null, empty or whitespace. The check repeats on each read, so one
                // Layout call adds at most one entry for this field; UNID behaves the same way.
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    Erros.Add("Campo Código do item não foi informado.");
                }

                return _codItem;
            }
            set { _codItem = value; }
        }

        public virtual decimal QTDE { get; set; }

        public virtual string UNID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_unid))
                {
                    Erros.Add("Campo Unidade não foi informado.");
                }

                return _unid;
            }
            set { _unid = value; }
        }

        /// <summary>
        /// The four amounts have no checks and Layout writes them in declaration order.
        /// </summary>
        public virtual decimal VL_ICMS_OP_APLICADO { get; set; }

        public virtual decimal VL_ICMS_ST_APLICADO { get; set; }

        public virtual decimal VL_ICMS_FRT_APLICADO { get; set; }

        public virtual decimal VL_ICMS_DIF_APLICADO { get; set; }

        #endregion IRegistroG140

        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += REG.FormatarAlfanumericoSpedFiscal(4);
            bloco += NUM_ITEM.FormatarNumericoSpedFiscal(3);
            bloco += COD_ITEM.FormatarAlfanumericoSpedFiscal(60);
            // QTDE passes 5 as the second formatting argument, where the four amounts pass 2.
            bloco += QTDE.FormatarNumericoSpedFiscal(0, 5);
            bloco += UNID.FormatarAlfanumericoSpedFiscal(6);
            bloco += VL_ICMS_OP_APLICADO.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_ICMS_ST_APLICADO.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_ICMS_FRT_APLICADO.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_ICMS_DIF_APLICADO.FormatarNumericoSpedFiscal(0, 2);
            bloco += Formatos.Delimitador;
            // Trim applies to the whole line after the delimiter has been appended.
            return bloco.Trim();
        }
    }
}
