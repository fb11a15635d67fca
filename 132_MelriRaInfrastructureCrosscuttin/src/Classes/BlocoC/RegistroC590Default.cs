  /*
   * Builds one C590 line of a SPED Fiscal file. The fields are held as properties, and Layout
   * reads them in a fixed order, formats each through Formatos and joins them with the delimiter.
   * Most getters do two jobs. They read the CST_ICMS backing field to decide whether to return the
   * stored value or 0, and they append messages to the inherited Erros list when a value fails a
   * check. Because these results depend on the CST, CST_ICMS must be set before the dependent
   * values are read. Each read can add the same message again.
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
      public class RegistroC590Default : Registro, IRegistroC590
      {
          public override TipoDeOcorrencia Ocorrencia
          {
              get { return TipoDeOcorrencia.Opcional; }
          }

          public override string REG
          {
              get { return "C590"; }
          }

          /// <summary>
          /// Only negative values are flagged. Zero passes, and the stored value is returned
          /// unchanged even when flagged.
          /// </summary>
          private decimal _vlOpr;
          public virtual decimal VL_OPR
          {
              get
              {
                  if (_vlOpr < 0)
                      this.Erros.Add("Campo Valor da operação inválido.");

                  return _vlOpr;
              }
              set
              {
                  _vlOpr = value;
              }
          }

          private decimal? _aliqIcms;
          /// <summary>
          /// The result depends on the CST. Codes 30, 40, 41, 50 and 60 give 0 whatever was stored.
          /// Codes 51 and 90 give the stored value unchecked. Any other code gives the stored value
          /// and flags it when it is exactly 0. For example, CST 0 with 0 stored returns 0 and adds
          /// an error, while CST 40 with 18 stored returns 0 with no error. A null stored value is
          /// never flagged, because a null compared with 0 is false.
          /// </summary>
          public virtual decimal? ALIQ_ICMS
          {
              get
              {
                  switch (_cstIcms)
                  {
                      case 30:
                      case 40:
                      case 41:
                      case 50:
                      case 60:
                          {
                              return 0;
                          }
                  }

                  switch (_cstIcms)
                  {
                      case 51:
                      case 90:
                          {
                              return _aliqIcms;
                          }
                  }

                  if (_aliqIcms == 0)
                      this.Erros.Add("Campo Alíquota de ICMS inválido.");

                  return _aliqIcms;
              }
              set
              {
                  _aliqIcms = value;
              }
          }

          /// <summary>
          /// This is plain storage, but every ICMS getter in this class branches on this backing
          /// field, so changing it changes what they return.
          /// </summary>
          private int _cstIcms;
          public virtual int CST_ICMS
          {
              get
              {
                  return _cstIcms;
              }
              set
              {
                  _cstIcms = value;
              }
          }

          private decimal? _vlBcIcms;
          /// <summary>
          /// Follows the same CST rules as ALIQ_ICMS, with its own message. For example, CST 51
          /// returns whatever was stored, even null or 0.
          /// </summary>
          public virtual decimal? VL_BC_ICMS
          {
              get
              {
                  switch (_cstIcms)
                  {
                      case 30:
                      case 40:
                      case 41:
                      case 50:
                      case 60:
                          {
                              return 0;
                          }
                  }

                  switch (_cstIcms)
                  {
                      case 51:
                      case 90:
                          {
                              return _vlBcIcms;
                          }
                  }

                  if (_vlBcIcms == 0)
                      this.Erros.Add("Campo Valor da base de cálculo do ICMS inválido.");

                  return _vlBcIcms;
              }
              set
              {
                  _vlBcIcms = value;
              }
          }

          private decimal? _vlIcms;
          /// <summary>
          /// Follows the same CST rules again. The three own-ICMS getters use identical code lists
          /// for forcing 0 and for passing through unchecked, so they stay consistent only while
          /// those lists match.
          /// </summary>
          public virtual decimal? VL_ICMS
          {
              get
              {
                  switch (_cstIcms)
                  {
                      case 30:
                      case 40:
                      case 41:
                      case 50:
                      case 60:
                          {
                              return 0;
                          }
                  }

                  switch (_cstIcms)
                  {
                      case 51:
                      case 90:
                          {
                              return _vlIcms;
                          }
                  }

                  if (_vlIcms == 0)
                      this.Erros.Add("Campo Valor do ICMS inválido.");

                  return _vlIcms;
              }
              set
              {
                  _vlIcms = value;
              }
          }

          private decimal? _vlBcIcmsSt;
          /// <summary>
          /// Only CST 10, 30 and 70 let the stored ST base through. Every other code, including
          /// codes outside any list, yields 0, and no error is ever added. CST 30 is zeroed for the
          /// own-ICMS fields but passes through here.
          /// </summary>
          public virtual decimal? VL_BC_ICMS_ST
          {
              get
              {
                  switch (_cstIcms)
                  {
                      case 10:
                      case 30:
                      case 70:
                          {
                              return _vlBcIcmsSt;
                          }
                      default:
                          {
                              return 0;
                          }
                  }
              }
              set
              {
                  _vlBcIcmsSt = value;
              }
          }

          private decimal? _vlIcmsSt;
          /// <summary>
          /// Uses the same pass-through set as VL_BC_ICMS_ST. For example, CST 60 with 5.00 stored
          /// returns 0.
          /// </summary>
          public virtual decimal? VL_ICMS_ST
          {
              get
              {
                  switch (_cstIcms)
                  {
                      case 10:
                      case 30:
                      case 70:
                          {
                              return _vlIcmsSt;
                          }
                      default:
                          {
                              return 0;
                          }
                  }
              }
              set
              {
                  _vlIcmsSt = value;
              }
          }

          private decimal? _vlRedBc;
          /// <summary>
          /// Only CST 20 and 70 return the stored reduction, and they flag it when it is negative.
          /// A null value is returned with no message. Every other code yields 0.
          /// </summary>
          public virtual decimal? VL_RED_BC
          {
              get
              {
                  switch (_cstIcms)
                  {
                      case 20:
                      case 70:
                          {
                              if (this._vlRedBc != null && this._vlRedBc < 0)
                                  this.Erros.Add("Campo Valor da redução da base de cálculo do ICMS inválido.");

                              return _vlRedBc;
                          }
                      default:
                          {
                              return 0;
                          }
                  }
              }
              set
              {
                  _vlRedBc = value;
              }
          }

          private int _cfop;
          /// <summary>
          /// The check applies only to a positive value whose text has four characters; its last
          /// two digits are then compared. For example, 5102 ends in 02 and passes, while 5100 and
          /// 5150 each add an error. Values of any other length are returned without a check.
          /// </summary>
          public virtual int CFOP
          {
              get
              {
                  if (HelperObject.ToStringOrEmpty(this._cfop) != "")
                  {
                      if (this._cfop > 0)
                      {
                          if (HelperObject.ToStringOrEmpty(this._cfop).Length == 4)
                          {
                              var oitavoEnono = _cfop.ToString().Substring(_cfop.ToString().Length - 2, 2);

                              if (oitavoEnono == "00" || oitavoEnono == "50")
                                  this.Erros.Add("Campo Cfop inválido.");
                          }
                      }
                  }

                  return _cfop;
              }
              set
              {
                  _cfop = value;
              }
          }

          public virtual string COD_OBS { get; set; }

          /// <summary>
          /// The order here is the order written to the line. Each getter above runs once per call,
          /// so validation messages are gathered as a side effect of building the layout.
          /// </summary>
          public override string Layout()
          {
              // CST_ICMS is asked to fill 3 positions padded on the left with '0'. The whole
              // string is trimmed only after the delimiter is appended.
              return (string.Empty +
              Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3, Direcao.Esquerda, '0')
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
              Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS_ST, 0, 2)
              +
              Formatos.FormatarNumericoSpedFiscal(VL_ICMS_ST, 0, 2)
              +
              Formatos.FormatarNumericoSpedFiscal(VL_RED_BC, 0, 2)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6)
              +
              Formatos.Delimitador
              ).Trim();
          }
      }
  }
