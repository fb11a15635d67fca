  /*
   * Holds a C860 record and its C890 children. The header fields are plain properties with no
   * validation, and Layout writes them in a fixed order. Children are built by CriarRegistroC890,
   * which does not attach them; they count toward Contador only after AdicionarRegistroC890 adds
   * them.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
  using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
  using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

  namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
  {
      public class RegistroC860Default : Registro, IRegistroC860
      {
          /// <summary>
          /// Creating the list here lets AdicionarRegistroC890 be called straight away on a new
          /// instance.
          /// </summary>
          public RegistroC860Default()
          {
              RegistroC890 = new List<IRegistroC890>();
          }

          public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Opcional; } }
          public override string REG { get { return "C860"; } }

          public string COD_MOD { get; set; }
          public string NR_SAT { get; set; }
          public DateTime DT_DOC { get; set; }
          public long DOC_INI { get; set; }
          public long DOC_FIM { get; set; }
          public List<IRegistroC890> RegistroC890 { get; set; }
          public IRegistroC890 CriarRegistroC890()
          {
              return new RegistroC890Default();
          }
          public void AdicionarRegistroC890(IRegistroC890 registroC890)
          {
              this.RegistroC890.Add(registroC890);
          }

          /// <summary>
          /// DOC_INI and DOC_FIM go through the numeric formatter with width 6 and no decimal-place
          /// argument, unlike the two-decimal amounts in the other records. DT_DOC is always
          /// written.
          /// </summary>
          public override string Layout()
          {
              return (string.Empty +
              Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2)
              +
              Formatos.FormatarAlfanumericoSpedFiscal(NR_SAT, 9)
              +
              Formatos.FormatarDataSpedFiscal(DT_DOC)
              +
              Formatos.FormatarNumericoSpedFiscal(DOC_INI, 6)
              +
              Formatos.FormatarNumericoSpedFiscal(DOC_FIM, 6)
              +
              Formatos.Delimitador
              ).Trim();
          }

          public override int Contador
          {
              // Adds each child's Contador to the base count. A null list contributes 0.
              get { return base.Contador + (RegistroC890 != null ? RegistroC890.Sum(r => r.Contador) : 0); }
          }
      }
  }
