namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System;

    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registro que tem os itens do lançamento fiscal (Campos complementares NF)
    /// </summary>
    public class RegistroC197Default : Registro, IRegistroC197
    {
        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Código do registro
        /// </summary>
        public override string REG
        {
            get
            {
                return "C197";
            }
        }

        /// <summary>
        /// Campo: 02 
        /// Descrição: Código do ajuste na Apuração do ICMS será obtido conforme tabela a ser publicada por cada UF. Veja na IN SRF 86/01.
        /// Tamanho: 10
        /// Ocorrência : Obrigatório (1-0-1)
        /// Formato da Informação: C
        /// </summary>
        public virtual string COD_AJ { get; set; }

        /// <summary>
        /// Campo: 03 
        /// Descrição: Descrição complementar do ajuste da Apuração do ICMS
        /// Tamanho: Sem Máximo 
        /// Ocorrência : Obrigatório (1-0-1)
        /// Formato da Informação: C
        /// </summary>
        public virtual string DESCR_COMPL_AJ { get; set; }

        /// <summary>
        /// COD_ITEM must be filled. A missing value is recorded in Erros each time it is read.
        /// </summary>
        private string _codItem;
        /// <summary>
        /// Campo 02 do registro 0200
        /// Campo: 04 
        /// Descrição: Código do item (campo 02 do registro 0200)
        /// Tamanho: 60
        /// Ocorrência : Obrigatório (1-0-1)
        /// Formato da Informação: C
        /// </summary>
        public virtual string COD_ITEM 
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(this._codItem) == true)
                {
                    this.Erros.Add("Campo Código do item não foi informado.");
                }
                return this._codItem;
            }
            set { this._codItem = value; }
        }

        private decimal _vlBcIcms;
        /// <summary>
        /// Campo: 05 
        /// Descrição: Base de Cálculo O campo será preenchido com o valor zero quando não houver ajuste à base de cálculo
        /// Tamanho:(n-12,2)
        /// Ocorrência : Obrigatório (1-0-1)
        /// Formato da Informação: N
        /// </summary>
        public virtual decimal VL_BC_ICMS
        {
            get 
            {
                // Zero is allowed for the adjustment amounts, meaning no adjustment. Only
                // negatives add an error, and the value is still returned.
                if (_vlBcIcms < 0)
                {
                    this.Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }
                return this._vlBcIcms; 
            }
            set { this._vlBcIcms = value; }
        }

        private decimal _aliqIcms;
        /// <summary>
        /// Campo: 06 
        /// Descrição: Alíquota A informação será preenchida com o valor zero quando não houver ajuste a alíquota. 
        /// Tamanho:(6,2)
        /// Ocorrência : Obrigatório (1-0-1)
        /// Formato da Informação: N
        /// </summary>
        public virtual decimal ALIQ_ICMS 
        {
            get 
            {
                if (_aliqIcms < 0)
                {
                    this.Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }
                return this._aliqIcms; 
            }
            set { this._aliqIcms = value; }
        }

        private decimal _vlIcms;
        /// <summary>
        /// Campo: 07 
        /// Descrição: Valor do ICMS Apurado O valor do ICMS apurado não levando em conta os demais ajustes da apuração
        /// Tamanho:(n-12,2)
        /// Ocorrência : Obrigatório (1-0-1)
        /// Formato da Informação: N
        /// </summary>
        public virtual decimal VL_ICMS 
        {
            get 
            {
                if (_vlIcms < 0)
                {
                    this.Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }
                return this._vlIcms; 
            }
            set { this._vlIcms = value; }
        }

        private decimal _vlOutros;
        /// <summary>
        /// Campo: 08 
        /// Descrição: Outros Valor de crédito ou débito, pago por dentro
        /// Tamanho:(n-12,2)
        /// Ocorrência : Obrigatório (1-0-1)
        /// Formato da Informação: N
        /// </summary>
        public virtual decimal VL_OUTROS 
        {
            get 
            {
                if (_vlOutros < 0)
                {
                    this.Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }
                return this._vlOutros; 
            }
            set { this._vlOutros = value; }
        }

  


		  /// <summary>
		  /// Layout do registro
		  /// </summary>
		  /// <returns>Linha formatada com o conteúdo do registro</returns>
		  public override string Layout()
		  {
			  // The description has accents and non-printable characters removed, like TXT_COMPL
			  // in C195. It is passed with size 0 because the field has no maximum length. The
			  // numeric values are read once each, so each can add at most one error per call.
			  return (string.Empty
				  + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(COD_AJ, 10, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(HelperString.RemoverCaracteresNaoImprimiveis(HelperString.RemoverAcentos(DESCR_COMPL_AJ, false)), 0, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60, true, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_OUTROS, 0, 2, true)
				  + Formatos.Delimitador).Trim();

		  }


    }
}
