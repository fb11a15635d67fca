  /*
   * Holds the header of one C800 record in a SPED Fiscal file, together with its list of C850
   * child records. Some getters validate as they are read, appending to the inherited Erros list.
   * Layout reads every field in output order, so calling it also runs those checks. Children are
   * created with CriarRegistroC850 and attached with AdicionarRegistroC850, and Contador adds
   * their counts to this record's own.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
  using MelriRa.Infrastructure.Crosscutting.Helper;
  using MelriRa.Infrastructure.Crosscutting.Interfaces;
  using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

  namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
  {
      public class RegistroC800Default : Registro, IRegistroC800
      {
          /// <summary>
          /// The list is created here so AdicionarRegistroC850 can be called on a new instance. If
          /// RegistroC850 is later assigned null, Contador counts it as zero but
          /// AdicionarRegistroC850 cannot add to it.
          /// </summary>
          public RegistroC800Default()
          {
              this.RegistroC850 = new List<IRegistroC850>();
          }

          public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Opcional; } }
          public override string REG { get { return "C800"; } }

          private string _codMod;
          /// <summary>
          /// HelperString.StringIn is called with the single candidate "59". Any model it rejects
          /// adds an error, and the value is still returned.
          /// </summary>
          public string COD_MOD
          {
              get
              {
                  if (!HelperString.StringIn(this._codMod, "59"))
                      this.Erros.Add("Campo Código do modelo inválido para o registro.");

                  return _codMod;
              }
              set { _codMod = value; }
          }
          public SituacaoDoDocumentoFiscal COD_SIT { get; set; }

          private long _numCfe;
          /// <summary>
          /// Zero is the only value flagged; negative numbers pass.
          /// </summary>
          public long NUM_CFE
          {
              get
              {
                  if (_numCfe.Equals(0))
                      this.Erros.Add("Campo Número do documento não foi informado.");

                  return _numCfe;
              }
              set
              {
                  _numCfe = value;
              }
          }
          public DateTime DT_DOC { get; set; }

          private decimal _vlCfe;
          /// <summary>
          /// Negative totals are flagged. For a cancelled document Layout never reads this getter,
          /// so this check does not run there.
          /// </summary>
          public decimal VL_CFE
          {
              get
              {
                  if (_vlCfe < 0)
                      this.Erros.Add("Campo Valor total do documento fiscal inválido.");

                  return _vlCfe;
              }
              set
              {
                  _vlCfe = value;
              }
          }
          public decimal VL_PIS { get; set; }
          public decimal VL_COFINS { get; set; }
          public string CNPJ_CPF { get; set; }
          public string NR_SAT { get; set; }
          public string CHV_CFE { get; set; }
          public decimal VL_DESC { get; set; }
          public decimal VL_MERC { get; set; }
          public decimal VL_OUT_DA { get; set; }
          public decimal VL_ICMS { get; set; }
          public decimal VL_PIS_ST { get; set; }
          public decimal VL_COFINS_ST { get; set; }
          public List<IRegistroC850> RegistroC850 { get; set; }
          /// <summary>
          /// Returns a detached instance. It is not counted or written until it is passed to
          /// AdicionarRegistroC850.
          /// </summary>
          public IRegistroC850 CriarRegistroC850()
          {
              return new RegistroC850Default();
          }
          public void AdicionarRegistroC850(IRegistroC850 registroC850)
          {
              this.RegistroC850.Add(registroC850);
          }

          /// <summary>
          /// When COD_SIT is DocumentoCancelado, the date, the amounts and CNPJ_CPF are each
          /// replaced by an empty one-position alphanumeric field. REG, COD_MOD, COD_SIT, NUM_CFE,
          /// NR_SAT and CHV_CFE are written in every case. COD_SIT is written from its numeric enum
          /// value in 2 positions, padded on the left with '0'.
          /// </summary>
          public override string Layout()
          {
              return (string.Empty +
              Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2)
              +
              Formatos.FormatarAlfanumericoSpedFiscal((int)COD_SIT, 2, Enum.Direcao.Esquerda, '0')
              +
              Formatos.FormatarAlfanumericoSpedFiscal(NUM_CFE, 6)
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarDataSpedFiscal(DT_DOC) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_CFE, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarAlfanumericoSpedFiscal(CNPJ_CPF, 14) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              Formatos.FormatarAlfanumericoSpedFiscal(NR_SAT, 9)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(CHV_CFE, 44)
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_DESC, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_MERC, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_OUT_DA, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_PIS_ST, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              (COD_SIT != SituacaoDoDocumentoFiscal.DocumentoCancelado ? Formatos.FormatarNumericoSpedFiscal(VL_COFINS_ST, 0, 2) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
              +
              Formatos.Delimitador
              ).Trim();
          }

          /// <summary>
          /// Adds this record's base count to each child's Contador, so any counting a child does
          /// through its own override is included. A null list adds 0. For example, if
          /// base.Contador is 1 and three C850 children each report 1, the result is 4.
          /// </summary>
          public override int Contador
          {
              get
              {
                  return base.Contador + (RegistroC850 != null ? RegistroC850.Sum(r => r.Contador) : 0);
              }
          }
      }
  }
