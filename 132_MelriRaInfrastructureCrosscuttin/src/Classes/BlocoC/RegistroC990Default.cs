  /*
   * Writes the C990 closing line, the only record among these marked as mandatory, whose single
   * value is a line count.
   */
  using System;
  using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
  using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

  namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
  {
      public class RegistroC990Default : Registro, IRegistroC990
      {
          public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Obrigatorio; } }
          public override string REG { get { return "C990"; } }

          private int _qtdLinC;
          /// <summary>
          /// Returns the assigned value plus Contador rather than the value as set. For example,
          /// assigning 10 while Contador is 1 writes 11.
          /// </summary>
          public virtual int QTD_LIN_C
          {
              get
              {
                  return _qtdLinC + Contador;
              }
              set
              {
                  _qtdLinC = value;
              }
          }

          public override string Layout()
          {
              return (string.Empty +
              Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(QTD_LIN_C, 0)
              +
              Formatos.Delimitador
              ).Trim();
          }
      }
  }
