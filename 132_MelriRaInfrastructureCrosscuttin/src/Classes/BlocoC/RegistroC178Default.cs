namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System;

    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registro que tem os itens do IPI Apurado e Levantado
    /// </summary>
    public class RegistroC178Default : Registro, IRegistroC178
    {
        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
			    get
			    {
                return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
			    }
        }

        /// <summary>
		    /// Código do registro
		    /// </summary>
		    public override string REG
        {
			    get
			    {
				    return "C178";
			    }
        }

        /// <summary>
        /// Reading CL_ENQ adds an error to Erros when the value is null, empty or only spaces. The
        /// value is still returned, so the line is built anyway and the error is collected for the
        /// caller.
        /// </summary>
        private string _clEnq;
        /// <summary>
        /// Campo: CL_ENQ | Tipo: C | Ocorrência: Obrigatório | Tamanho: 5 | Descrição: Código da classe de enquadramento do IPI
        /// </summary>
        public virtual string CL_ENQ
        {
            get
            {
                // This check runs on every read, so each read of a missing value adds the message
                // again.
                if (string.IsNullOrWhiteSpace(this._clEnq))
                {
                    this.Erros.Add("Campo Código da classe de enquadramento do IPI não foi informado.");
                }

                return this._clEnq;
            }
            set { this._clEnq = value; }
        }

        /// <summary>
        /// Campo: VL_UNID | Tipo: N | Ocorrência: Obrigatório | Tamanho: (6,2) | Descrição: Valor da unidade padrão
        /// </summary>
        public virtual decimal VL_UNID { get; set; }

        /// <summary>
        /// Campo: QUANT_PAD | Tipo: N | Ocorrência: Obrigatório | Tamanho: (2,3) | Descrição: Quantidade no padrão
        /// </summary>
        public virtual decimal QUANT_PAD { get; set; }

		  /// <summary>
		  /// Layout do registro
		  /// </summary>
		  /// <returns>Linha formatada com o conteúdo do registro</returns>
		  public override string Layout()
		  {
			  // Fields are joined in layout order, and the line ends with the delimiter before it
			  // is trimmed. Building the line reads CL_ENQ, which adds its error here when the
			  // value is missing.
			  return (string.Empty
				  + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(CL_ENQ, 5, true, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_UNID, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(QUANT_PAD, 0, 3, true)
				  + Formatos.Delimitador).Trim();

		  }

    }
}
