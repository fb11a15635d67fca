using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// Registro C470
    /// </summary>
    public class RegistroC470Default : Registro, IRegistroC470
    {
        #region Campos Privados

        private string _codItem;
        private decimal _qtd;
        private decimal _qtdCanc;
        private string _unid;
        private decimal _vlItem;
        private int _cfop;

        #endregion

        #region Propriedades

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        /// Texto fixo contendo "C470"
        /// </summary>
        public override string REG => "C470";

        /// <summary>
        /// Código do item (campo 02 do Registro 0200)
        /// </summary>
        public virtual string COD_ITEM
        {
            get
            {
                // Null, empty and whitespace-only codes all count as missing; the value is still
                // returned and written, so the line is built even when it is reported as invalid.
                if (string.IsNullOrWhiteSpace(_codItem))
                    Erros.Add("Campo Código do item não foi informado.");
                return _codItem;
            }
            set => _codItem = value;
        }

        /// <summary>
        /// Quantidade acumulada do item
        /// </summary>
        public virtual decimal QTD
        {
            get
            {
                // Zero is rejected along with negatives, so a quantity of 0 is reported as an
                // error.
                if (_qtd <= 0)
                    Erros.Add("Campo Quantidade ou volume inválido ou igual a zero.");
                return _qtd;
            }
            set => _qtd = value;
        }

        /// <summary>
        /// Quantidade cancelada acumulada de item proveniente de documento: 01, 1B, 04, 55 e 65
        /// </summary>
        public virtual decimal QTD_CANC
        {
            get
            {
                // Compares against the raw stored quantity, not the QTD getter, so this check adds
                // no QTD error of its own; equal amounts pass, e.g. 3 cancelled of 3 is accepted.
                if (_qtdCanc > _qtd)
                    Erros.Add("Campo Quantidade cancelada superior a quantidade do item.");
                return _qtdCanc;
            }
            set => _qtdCanc = value;
        }

        /// <summary>
        /// Unidade do item (Campo 02 do registro 0190)
        /// </summary>
        public virtual string UNID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_unid))
                    Erros.Add("Campo Unidade não foi informado.");
                return _unid;
            }
            set => _unid = value;
        }

        /// <summary>
        /// Valor total do item (mercadorias e/ou serviços)
        /// </summary>
        public virtual decimal VL_ITEM
        {
            get
            {
                // A total of zero is reported as an error, just like a negative one.
                if (_vlItem <= 0)
                    Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                return _vlItem;
            }
            set => _vlItem = value;
        }

        /// <summary>
        /// Código da situação tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1.
        /// </summary>
        public virtual int CST_ICMS { get; set; }

        /// <summary>
        /// Código fiscal de operação e prestação do agrupamento de itens
        /// </summary>
        public virtual int CFOP
        {
            get
            {
                // Only the first digit of the invariant-culture text is checked, so 5102 passes
                // and 1102 fails. A negative value starts with "-" and fails too.
                if (_cfop.ToString(CultureInfo.InvariantCulture).Substring(0, 1) != "5")
                    Erros.Add("Campo Cfop inválido.");
                return _cfop;
            }
            set => _cfop = value;
        }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public virtual decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        public virtual decimal? VL_PIS { get; set; }

        /// <summary>
        /// Valor do COFINS
        /// </summary>
        public virtual decimal? VL_COFINS { get; set; }

        #endregion

        /// <summary>
        /// Escreve o Layout
        /// </summary>
        /// <returns></returns>
        public override string Layout()
        {
            // Reading each property here runs its getter check, so every call appends fresh
            // messages to Erros; calling Layout twice records the same problems twice.
            return (string.Empty +
                   Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60, true) +
                   Formatos.FormatarNumericoSpedFiscal(QTD, 0, 3, true) +
                   Formatos.FormatarNumericoSpedFiscal(QTD_CANC, 0, 3, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(UNID, 6, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_ITEM, 0, 2, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3, Direcao.Esquerda, '0') +
                   Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4) +
                   Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true) +
                   Formatos.Delimitador).Trim();
        }
    }
}
