namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

    /// <summary>
    /// <para>Registro C321: ITENS DO DOCUMENTO (CÓDIGO 2D).</para>
    /// <para>Capítulo do Manual: 2.5.2.</para>
    /// </summary>
    public class RegistroC321Default : Registro, IRegistroC321
    {
        /// <summary>
        /// Código do item não foi informado.
        /// </summary>
        private string _codItem;

        /// <summary>
        /// Unidade de medida não foi informada.
        /// </summary>
        private string _unid;

        /// <summary>
        /// Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.
        /// </summary>
        private decimal _vlItem;

        /// <summary>
        /// Quantidade inválida.
        /// </summary>
        private decimal _qtd;

        /// <summary>
        /// Ocorrência do campo
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Identificação (REG)
        /// </summary>
        public override string REG
        {
            get { return "C321"; }
        }

        /// <summary>
        /// <para>COD_ITEM: Código do item (campo 02 do Registro 0200).</para>
        /// </summary>
        /// @return Valor do COD_ITEM
        public virtual string COD_ITEM
        {
            get
            {
                // A null, empty or whitespace-only code is reported. The value is still returned,
                // so Layout keeps running and formats whatever was stored.
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    this.Erros.Add("Campo Código do item não foi informado.");
                }

                return _codItem;
            }

            set
            {
                _codItem = value;
            }
        }

        /// <summary>
        /// QTD: Quantidade do item.
        /// </summary>
        /// @return Valor do QTD
        public virtual decimal QTD
        {
            get
            {
                // Only a negative quantity is reported, so zero passes.
                if (_qtd < 0)
                {
                    this.Erros.Add("Campo Quantidade inválido.");
                }

                return _qtd;
            }

            set
            {
                _qtd = value;
            }
        }

        /// <summary>
        /// UNID: Unidade de medida do item (campo 02 do Registro 0190).
        /// </summary>
        /// @return Valor do UNID
        public virtual string UNID
        {
            get
            {
                // Null, empty or whitespace-only units are reported, the same way as COD_ITEM.
                if (string.IsNullOrWhiteSpace(_unid))
                {
                    this.Erros.Add("Campo Unidade não foi informado.");
                }

                return _unid;
            }

            set
            {
                _unid = value;
            }
        }

        /// <summary>
        /// VL_ITEM: Valor total do item (mercadorias ou serviços).
        /// </summary>
        /// @return Valor do VL_ITEM
        public virtual decimal VL_ITEM
        {
            get
            {
                // This is stricter than the other amounts: zero is reported as well, and only a
                // value above zero passes.
                if (_vlItem <= 0)
                {
                    this.Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }

                return _vlItem;
            }

            set
            {
                _vlItem = value;
            }
        }

        /// <summary>
        /// VL_DESC: Valor do desconto do item.
        /// </summary>
        /// @return Valor do VL_DESC
        public virtual decimal? VL_DESC { get; set; }

        /// <summary>
        /// VL_BC_ICMS: Valor da base de cálculo do ICMS.
        /// </summary>
        /// @return Valor do VL_BC_ICMS
        public virtual decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// VL_ICMS: Valor do ICMS.
        /// </summary>
        /// @return Valor do VL_ICMS
        public virtual decimal? VL_ICMS { get; set; }

        /// <summary>
        /// VL_PIS: Valor do PIS.
        /// </summary>
        /// @return Valor do VL_PIS
        public virtual decimal? VL_PIS { get; set; }

        /// <summary>
        /// VL_COFINS: Valor da COFINS.
        /// </summary>
        /// @return Valor do VL_COFINS
        public virtual decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Retorna o layout do registro
        /// </summary>
        /// @return Retorna o layout do registro
        public override string Layout()
        {
            // QTD is formatted with the arguments 0 and 3, unlike the default money fields. The
            // optional decimal? fields go to the same formatter even when they are null. Field
            // order here fixes the order of the C321 line.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                    Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60) +
                    Formatos.FormatarNumericoSpedFiscal(QTD, 0, 3) +
                    Formatos.FormatarAlfanumericoSpedFiscal(UNID, 6) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ITEM) +
                    Formatos.FormatarNumericoSpedFiscal(VL_DESC) +
                    Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ICMS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_PIS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_COFINS) +
                    Formatos.Delimitador).Trim();
        }
    }
}
