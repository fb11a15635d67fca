/*
 * Builds one XVC line for an accounting export file. Each value is gathered through fluent Com
 * methods and then written as a fixed layout of formatted fields. Criar gives an instance with
 * default values. Each Com method sets a property on the current object and returns a fresh copy
 * made by Build, so a chain of calls carries all earlier values forward. ObterLinha reads the
 * properties and joins their formatted forms. Any field left unset keeps its default: null for
 * strings, false for flags and zero for numbers.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
   public class Xvc : IRegistro
   {
      /// <summary>
      /// Called only by Build to copy every value into a new instance. The parameter order must
      /// match the argument order in Build exactly, because several neighbouring parameters share a
      /// type and a swap would not fail to compile.
      /// </summary>
      private Xvc(string tipoinformacao, string estabelecimento, int cfop, bool substituicaoicms, bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, bool cofinsmonofasico, bool pismonofasico, decimal valorisentas, bool exterior, bool issretido, string atividade, string uffavorecida, string codigomunicipiofavorecido, decimal valorreceita)
      {
         TipoInformacao = tipoinformacao;
         Estabelecimento = estabelecimento;
         Cfop = cfop;
         SubstituicaoIcms = substituicaoicms;
         SubstituicaoIpi = substituicaoipi;
         SubstituicaoCofins = substituicaocofins;
         SubstituicaoPisPasep = substituicaopispasep;
         CofinsMonofasico = cofinsmonofasico;
         PisMonofasico = pismonofasico;
         ValorIsentas = valorisentas;
         Exterior = exterior;
         IssRetido = issretido;
         Atividade = atividade;
         UfFavorecida = uffavorecida;
         CodigoMunicipioFavorecido = codigomunicipiofavorecido;
         ValorReceita = valorreceita;
      }

      /// <summary>
      /// Reached only through Criar, so a new record starts with every property at its default.
      /// </summary>
      private Xvc()
      {
      }

      /// <summary>
      /// Fixed three-character prefix that starts the line written by ObterLinha.
      /// </summary>
      public string Tipo { get { return "XVC"; } }
      public string TipoInformacao { get; protected set; }
      public string Estabelecimento { get; protected set; }
      public int Cfop { get; protected set; }
      public bool SubstituicaoIcms { get; protected set; }
      public bool SubstituicaoIpi { get; protected set; }
      public bool SubstituicaoCofins { get; protected set; }
      public bool SubstituicaoPisPasep { get; protected set; }
      public bool CofinsMonofasico { get; protected set; }
      public bool PisMonofasico { get; protected set; }
      public decimal ValorIsentas { get; protected set; }
      public bool Exterior { get; protected set; }
      public bool IssRetido { get; protected set; }
      public string Atividade { get; protected set; }
      public string UfFavorecida { get; protected set; }
      public string CodigoMunicipioFavorecido { get; protected set; }
      public decimal ValorReceita { get; protected set; }

      public string ObterLinha()
      {
         // The order of the concatenation fixes the column layout, so inserting or moving a field
         // shifts every later column. Text fields take the given widths, for example
         // Estabelecimento 4, Atividade 9, UfFavorecida 2 and CodigoMunicipioFavorecido 5. Both
         // money values are formatted with 2 decimals, and each flag goes through FormatarBoleano.
         return Tipo + Formatos.FormatarAlfanumerico(TipoInformacao, 1) + Formatos.FormatarAlfanumerico(Estabelecimento, 4) + Formatos.FormatarInteiro(Cfop) + Formatos.FormatarBoleano(SubstituicaoIcms) + Formatos.FormatarBoleano(SubstituicaoIpi)
                + Formatos.FormatarBoleano(SubstituicaoCofins) + Formatos.FormatarBoleano(SubstituicaoPisPasep) + Formatos.FormatarBoleano(CofinsMonofasico) + Formatos.FormatarBoleano(PisMonofasico) + Formatos.FormatarNumerico(ValorIsentas, 2)
                + Formatos.FormatarBoleano(Exterior) + Formatos.FormatarBoleano(IssRetido) + Formatos.FormatarAlfanumerico(Atividade, 9) + Formatos.FormatarAlfanumerico(UfFavorecida, 2) + Formatos.FormatarAlfanumerico(CodigoMunicipioFavorecido, 5)
                + Formatos.FormatarNumerico(ValorReceita, 2);
      }

      protected Xvc Build()
      {
         // Copies all sixteen settable properties. A property added to the class must also be
         // added here and to the constructor, or the next Com call drops its value.
         return new Xvc(TipoInformacao, Estabelecimento, Cfop, SubstituicaoIcms, SubstituicaoIpi, SubstituicaoCofins, SubstituicaoPisPasep, CofinsMonofasico, PisMonofasico, ValorIsentas, Exterior, IssRetido, Atividade, UfFavorecida, CodigoMunicipioFavorecido, ValorReceita);
      }

      /// <summary>
      /// The only public way to get an instance, because both constructors are private.
      /// </summary>
      public static Xvc Criar()
      {
         return new Xvc();
      }

      public Xvc ComTipoInformacao(string tipoinformacao)
      {
         // Every Com method changes this instance before Build copies it. Reusing one starting
         // object for two separate chains therefore leaks values from one chain into the other.
         TipoInformacao = tipoinformacao;
         return Build();
      }

      public Xvc ComEstabelecimento(string estabelecimento)
      {
         Estabelecimento = estabelecimento;
         return Build();
      }

      public Xvc ComCfop(int cfop)
      {
         Cfop = cfop;
         return Build();
      }

      public Xvc ComSubstituicaoIcms(bool substituicaoicms)
      {
         SubstituicaoIcms = substituicaoicms;
         return Build();
      }

      public Xvc ComSubstituicaoIpi(bool substituicaoipi)
      {
         SubstituicaoIpi = substituicaoipi;
         return Build();
      }

      public Xvc ComSubstituicaoCofins(bool substituicaocofins)
      {
         SubstituicaoCofins = substituicaocofins;
         return Build();
      }

      public Xvc ComSubstituicaoPisPasep(bool substituicaopispasep)
      {
         SubstituicaoPisPasep = substituicaopispasep;
         return Build();
      }

      public Xvc ComCofinsMonofasico(bool cofinsmonofasico)
      {
         CofinsMonofasico = cofinsmonofasico;
         return Build();
      }

      public Xvc ComPisMonofasico(bool pismonofasico)
      {
         PisMonofasico = pismonofasico;
         return Build();
      }

      public Xvc ComValorIsentas(decimal valorisentas)
      {
         ValorIsentas = valorisentas;
         return Build();
      }

      public Xvc ComExterior(bool exterior)
      {
         Exterior = exterior;
         return Build();
      }

      public Xvc ComIssRetido(bool issretido)
      {
         IssRetido = issretido;
         return Build();
      }

      public Xvc ComAtividade(string atividade)
      {
         Atividade = atividade;
         return Build();
      }

      public Xvc ComUfFavorecida(string uffavorecida)
      {
         UfFavorecida = uffavorecida;
         return Build();
      }

      public Xvc ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
      {
         // The municipality code is turned into its decimal text and reshaped by
         // HelperString.CopiarTexto before it is stored. ObterLinha then writes the result into a
         // 5-character field.
         var codigomunicipiofavorecidoformatado = HelperString.CopiarTexto(codigomunicipiofavorecido.ToString(), 2, 5, true);
         CodigoMunicipioFavorecido = codigomunicipiofavorecidoformatado;
         return Build();
      }

      public Xvc ComValorReceita(decimal valorreceita)
      {
         ValorReceita = valorreceita;
         return Build();
      }
   }
}
