using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
   /// <summary>Registro de fatura de prestação de serviço telecom</summary>
   public class Fst : IRegistro
   {
      /// <summary>Construtor</summary>
      private Fst()
      {
      }

      /// <summary>Construtor</summary>
      private Fst(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Tst> tst)
      {
         NumeroFatura = numerofatura;
         ValorFatura = valorfatura;
         ValorDesconto = valordesconto;
         Tst = tst;
      }

      /// <summary>Tipo de registro</summary>
      public string Tipo { get { return "FST"; } }
      /// <summary>Número da fatura</summary>
      public string NumeroFatura { get; protected set; }
      /// <summary>Tipo de Acesso ou Operação</summary>
      public string TipoOperacao { get { return "1"; } }
      /// <summary>Tipo Doc. Fatura</summary>
      public string TipoDocumentoFatura { get { return "1"; } }
      /// <summary>Valor da Fatura</summary>
      public decimal ValorFatura { get; protected set; }
      /// <summary>Desconto da Fatura</summary>
      public decimal ValorDesconto { get; protected set; }
      /// <summary>Lista de registros de serviços adicionais</summary>
      public IEnumerable<Tst> Tst { get; protected set; }

      public string ObterLinha()
      {
         // The document number gets 60 characters and the constant document type gets 6, even
         // though that type is a single digit.
         return Tipo + Formatos.FormatarAlfanumerico(NumeroFatura, 60) + Formatos.FormatarAlfanumerico(TipoOperacao, 1) +
            Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6) + Formatos.FormatarNumerico(ValorFatura, 2) + Formatos.FormatarNumerico(ValorDesconto, 2);
      }

      protected Fst Build()
      {
         return new Fst(NumeroFatura, ValorFatura, ValorDesconto, Tst);
      }

      /// <summary>Cria um novo objeto FST</summary>
      public static Fst Criar()
      {
         return new Fst();
      }

      /// <summary>Fatura</summary>
      public Fst ComNumeroFatura(long numerofatura)
      {
         // The number is stored as its decimal text, with no padding applied here.
         NumeroFatura = numerofatura.ToString();
         return Build();
      }

      /// <summary>Valor da Fatura</summary>
      public Fst ComValorFatura(decimal valorfatura)
      {
         ValorFatura = valorfatura;
         return Build();
      }

      /// <summary>Desconto da Fatura</summary>
      public Fst ComValorDesconto(decimal valordesconto)
      {
         ValorDesconto = valordesconto;
         return Build();
      }

      /// <summary>Lista de registros de serviços adicionais</summary>
      public Fst ComTst(IEnumerable<Tst> tst)
      {
         Tst = tst;
         return Build();
      }
   }
}
