  /*
   * Describes a C890 line, a child of C860 attached through AdicionarRegistroC890. It has the same
   * fields, widths and CFOP check as C850. Layout writes the fields in a fixed order, and only
   * CFOP is validated, when it is read. The amounts are plain auto-properties, so any value,
   * including a negative one, is written as given.
   */
  using System;
  using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
  using MelriRa.Infrastructure.Crosscutting.Enum;
  using MelriRa.Infrastructure.Crosscutting.Helper;
  using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

  namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
  {
      public class RegistroC890Default : Registro, IRegistroC890
      {
          public override TipoDeOcorrencia Ocorrencia
          {
              get { return TipoDeOcorrencia.Opcional; }
          }

          public override string REG
          {
              get { return "C890"; }
          }

          /// <summary>
          /// Text field written in 3 positions with no padding argument.
          /// </summary>
          public virtual string CST_ICMS { get; set; }

          private int _cfop;
          /// <summary>
          /// The slice that HelperString.CopiarTexto returns for start 1 and length 1 must equal
          /// "5", or an error is appended. The value is returned either way, and every read can
          /// append the message again.
          /// </summary>
          public virtual int CFOP
          {
              get
              {
                  if (!HelperString.CopiarTexto(_cfop.ToString(), 1, 1).Equals("5"))
                      this.Erros.Add("Campo Cfop inválido.");

                  return _cfop;
              }
              set
              {
                  _cfop = value;
              }
          }
          public virtual decimal ALIQ_ICMS { get; set; }
          public virtual decimal VL_OPR { get; set; }
          public virtual decimal VL_BC_ICMS { get; set; }
          public virtual decimal VL_ICMS { get; set; }
          public virtual string COD_OBS { get; set; }

          /// <summary>
          /// Because Layout reads CFOP, each call may add the CFOP message to Erros again.
          /// </summary>
          public override string Layout()
          {
              return (string.Empty +
              Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4)
              +
              Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6, 2)
              +
              Formatos.FormatarNumericoSpedFiscal(VL_OPR, 0, 2)
              +
              Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS, 0, 2)
              +
              Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6)
              +
              Formatos.Delimitador
              ).Trim();
          }
      }
  }
