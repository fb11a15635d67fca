namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

    /// <summary>
    /// <para>Registro C370: ITENS DO DOCUMENTO (CÓDIGO 02).</para>
    /// <para>Capítulo do Manual: 2.5.2.</para>
    /// </summary>
    public class RegistroC370Default : Registro, IRegistroC370
    {
        /// <summary>
        /// Código do item não foi informado.
        /// </summary>
        private string _codItem;

        /// <summary>
        /// Quantidade ou volume inválido ou igual a zero.
        /// </summary>
        private decimal _qtd;

        /// <summary>
        /// Unidade de medida não foi informado.
        /// </summary>
        private string _unid;

        /// <summary>
        /// Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.
        /// </summary>
        private decimal _vlItem;

        /// <summary>
        /// Número do item deve ser maior que zero.
        /// </summary>
        private int _numItem;

        /// <summary>
        /// Ocorrência do campo
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // This is the same occurrence type as the other item records in this block.
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Identificação (REG)
        /// </summary>
        public override string REG
        {
            get { return "C370"; }
        }

        /// <summary>
        /// NUM_ITEM: Número sequencial do item no documento fiscal.
        /// </summary>
        /// @return Valor do NUM_ITEM
        public virtual int NUM_ITEM
        {
            get
            {
                // Only zero is reported, even though the message asks for a value above zero. It
                // is the unset default of int.
                if (_numItem.Equals(0))
                {
                    this.Erros.Add("Campo Número do item deve ser maior que zero.");
                }

                return _numItem;
            }

            set
            {
                _numItem = value;
            }
        }

        /// <summary>
        /// COD_ITEM: Código do item.
        /// </summary>
        /// @return Valor do COD_ITEM
        public virtual string COD_ITEM
        {
            get
            {
                // A null, empty or whitespace-only item code is reported, and the stored value is
                // still returned for formatting.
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
        /// QTD: Quantidade ou volume do item.
        /// </summary>
        /// @return Valor do QTD
        public virtual decimal QTD
        {
            get
            {
                // Only a negative quantity adds a message, so zero passes this check.
                if (_qtd < 0)
                {
                    this.Erros.Add("Campo Quantidade ou volume inválido ou igual a zero.");
                }

                return _qtd;
            }

            set
            {
                _qtd = value;
            }
        }

        /// <summary>
        /// UNID: Unidade de medida do item.
        /// </summary>
        /// @return Valor do UNID
        public virtual string UNID
        {
            get
            {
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
        /// VL_ITEM: Valor total do item (mercadorias e ou serviços).
        /// </summary>
        /// @return Valor do VL_ITEM
        public virtual decimal VL_ITEM
        {
            get
            {
                // Only a negative value adds a message here, so zero passes, unlike the check on
                // C321 VL_ITEM.
                if (_vlItem < 0)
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
        /// VL_DESC: Valor do desconto concedido sobre o item.
        /// </summary>
        /// @return Valor do VL_DESC
        public virtual decimal? VL_DESC { get; set; }

        /// <summary>
        /// Retorna o layout do registro
        /// </summary>
        /// @return Retorna o layout do registro
        public override string Layout()
        {
            // NUM_ITEM is written through the alphanumeric formatter with width 3. QTD uses the
            // arguments 0 and 3, as in C321. The order of the terms sets the order of the C370
            // line.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                    Formatos.FormatarAlfanumericoSpedFiscal(NUM_ITEM, 3) +
                    Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60) +
                    Formatos.FormatarNumericoSpedFiscal(QTD, 0, 3) +
                    Formatos.FormatarAlfanumericoSpedFiscal(UNID, 6) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ITEM) +
                    Formatos.FormatarNumericoSpedFiscal(VL_DESC) +
                    Formatos.Delimitador).Trim();
        }
    }
}
