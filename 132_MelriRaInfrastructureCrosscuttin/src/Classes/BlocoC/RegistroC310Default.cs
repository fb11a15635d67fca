namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System;

    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registro que identifica os números de documento cancelados.
    /// </summary>
    public class RegistroC310Default : Registro, IRegistroC310
    {
        /// <summary>
        /// Campo: NUM_DOC_CANC | Tipo: C | Ocorrência: Obrigatório | Tamanho: 9 | Descrição: Número de documento cancelado
        /// </summary>
        public virtual long NUM_DOC_CANC { get; set; }

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // C310 has no checks of its own, so a zero or negative NUM_DOC_CANC is written as it
            // is.
            get
            {
                return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Código do registro.
        /// </summary>
        public override string REG
        {
            get
            {
                return "C310";
            }
        }

		  /// <summary>
		  /// Layout do registro
		  /// </summary>
		  /// <returns>Linha formatada com o conteúdo do registro</returns>
		  public override string Layout()
		  {
			  // The number is passed with size 0 to the same formatter that C300 uses with size 6.
			  return (string.Empty
				  + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC_CANC, 0)
				  + Formatos.Delimitador).Trim();

		  }

    }
}
