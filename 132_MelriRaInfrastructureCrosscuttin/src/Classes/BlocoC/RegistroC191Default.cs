namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System;

    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registro que apura de informações de FCP nas operações com itens das notas fiscais
    /// </summary>
    public class RegistroC191Default : Registro, IRegistroC191
    {
        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
			    get
			    {
                // C191 only appears under a C190 and follows that parent's framing.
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
				    return "C191";
			    }
        }

        private decimal _vlFcpOp;
        /// <summary>
        /// Campo: VL_FCP_OP | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor do FCP da Operação própria.
        /// </summary>
        public virtual decimal VL_FCP_OP
        {
			get
			{
                // The FCP amounts use the same rule as the C190 values. A negative amount adds an
                // error on read but is still returned.
                if (this._vlFcpOp < 0)
                {
				    this.Erros.Add("Campo Valor do FCP da operação inválido.");
                }
				return this._vlFcpOp;
			}
			set { this._vlFcpOp = value; }
		}

        private decimal _vlFcpSt;
        /// <summary>
        /// Campo: VL_FCP_ST | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor do FCP da operação de Substituição Tributária.
        /// </summary>
        public virtual decimal VL_FCP_ST
        {
			get
			{
                if (this._vlFcpSt < 0)
                {
				    this.Erros.Add("Campo Valor do FCP do ST inválido.");
                }
				return this._vlFcpSt;
			}
			set { this._vlFcpSt = value; }
		}

        private decimal _vlFcpRet;
        /// <summary>
        /// Campo: VL_FCP_RET | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor do FCP retido da operação anterior.
        /// </summary>
        public virtual decimal VL_FCP_RET
        {
			get
			{
                if (this._vlFcpRet < 0)
                {
				    this.Erros.Add("Campo Valor do FCP Retido inválido.");
                }
				return this._vlFcpRet;
			}
			set { this._vlFcpRet = value; }
		}

		  /// <summary>
		  /// Layout do registro
		  /// </summary>
		  /// <returns>Linha formatada com o conteúdo do registro</returns>
		  public override string Layout()
		  {
			  // Each of the three FCP values is read once here, so each can add at most one error
			  // per call to Layout.
			  return (string.Empty
				  + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_FCP_OP, 6, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_FCP_ST, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_FCP_RET, 0, 2, true)
				  + Formatos.Delimitador).Trim();

		  }

    }
}
