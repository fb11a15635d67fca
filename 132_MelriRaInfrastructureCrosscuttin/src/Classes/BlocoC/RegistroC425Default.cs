/*
 * Models the C425 record, which summarizes one item under a C420 totalizer: item code, quantity,
 * unit, value and optional PIS and COFINS amounts. Each required field checks itself when read and
 * adds a message to Erros, so problems surface during Layout. The record has no children and keeps
 * the inherited Contador.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC425Default : Registro, IRegistroC425
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "C425";

        private string _codItem;
        public virtual string COD_ITEM
        {
            get
            {
                // Null, empty and whitespace-only codes all count as missing, and the same rule
                // applies to UNID. The value is still returned and written.
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    Erros.Add("Campo Código do item não foi informado.");
                }

                return _codItem;
            }
            set { _codItem = value; }
        }

        private decimal _qtd;
        public virtual decimal QTD
        {
            get
            {
                // Zero and negative quantities are both errors; VL_ITEM below follows the same
                // rule.
                if (_qtd <= 0)
                {
                    Erros.Add("Campo Quantidade ou volume inválido ou igual a zero.");
                }

                return _qtd;
            }
            set { _qtd = value; }
        }   

        private string _unid;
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

        private decimal _vlItem;
        public virtual decimal VL_ITEM
        {
            get
            {
                if (_vlItem <= 0)
                {
                    Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }

                return _vlItem;
            }
            set { _vlItem = value; }
        }
        /// <summary>
        /// The optional tax amounts have no checks. A null value is passed to the formatter with
        /// the extra true argument.
        /// </summary>
        public virtual decimal? VL_PIS { get; set; }
        public virtual decimal? VL_COFINS { get; set; }

        public override string Layout()
        {
            // QTD is formatted with 3 as its last numeric argument, while the monetary fields use
            // 2.
            var layout =
                string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60, true) +
                Formatos.FormatarNumericoSpedFiscal(QTD, 0, 3) +
                Formatos.FormatarAlfanumericoSpedFiscal(UNID, 6, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_ITEM, 0, 2) +
                Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true) +
                Formatos.Delimitador;

            return layout.Trim();
        }
    }
}
