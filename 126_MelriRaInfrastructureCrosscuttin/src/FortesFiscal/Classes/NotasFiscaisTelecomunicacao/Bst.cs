using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
   /// <summary>Registro de baixa de títulos. Tipo: BST</summary>
   public class Bst : IRegistro
   {
      /// <summary>Construtor</summary>
      private Bst()
      {
      }

      /// <summary>Construtor</summary>
      private Bst(System.DateTime dataBaixa, decimal valorBaixa, decimal valorMulta, decimal valorJuros, decimal valorCofinsRetido, decimal valorPisRetido, decimal valorCslRetido, decimal valorTotal, decimal valorDesconto, decimal valorIrpjRetido,
         IEnumerable<Solretor> solretor, IEnumerable<Xst> xst)
      {
         DataBaixa = dataBaixa;
         ValorBaixa = valorBaixa;
         ValorMulta = valorMulta;
         ValorJuros = valorJuros;
         ValorCofinsRetido = valorCofinsRetido;
         ValorPisRetido = valorPisRetido;
         ValorCslRetido = valorCslRetido;
         ValorTotal = valorTotal;
         ValorDesconto = valorDesconto;
         ValorIrpjRetido = valorIrpjRetido;
         Solretor = solretor;
         Xst = xst;
      }

      public string Tipo { get { return "BST"; } }
      public System.DateTime DataBaixa { get; protected set; }
      public decimal ValorBaixa { get; protected set; }
      public decimal ValorMulta { get; protected set; }
      public decimal ValorJuros { get; protected set; }
      public decimal ValorCofinsRetido { get; protected set; }
      public decimal ValorPisRetido { get; protected set; }
      public decimal ValorCslRetido { get; protected set; }
      public decimal ValorTotal { get; protected set; }
      public decimal ValorDesconto { get; protected set; }
      public decimal ValorIrpjRetido { get; protected set; }
      /// <summary>
      /// The six taxable-revenue fields are always empty and are written only as 15-character blank
      /// columns to keep the layout aligned.
      /// </summary>
      public string ReceitaTributavelCs1 { get { return string.Empty; } }
      public string ReceitaTributavelCs2 { get { return string.Empty; } }
      public string ReceitaTributavelIrpj1 { get { return string.Empty; } }
      public string ReceitaTributavelIrpj2 { get { return string.Empty; } }
      public string ReceitaTributavelIrpj3 { get { return string.Empty; } }
      public string ReceitaTributavelIrpj4 { get { return string.Empty; } }
      public IEnumerable<Solretor> Solretor { get; protected set; }
      public IEnumerable<Xst> Xst { get; protected set; }

      public string ObterLinha()
      {
         // Only the header values are rendered; the Solretor and Xst child lists are carried along but
         // never written by this method.
         return Tipo + Formatos.FormatarData(DataBaixa) + Formatos.FormatarNumerico(ValorBaixa, 2) + Formatos.FormatarNumerico(ValorMulta, 2)
         + Formatos.FormatarNumerico(ValorJuros, 2) + Formatos.FormatarNumerico(ValorCofinsRetido, 2) + Formatos.FormatarNumerico(ValorPisRetido, 2)
         + Formatos.FormatarNumerico(ValorCslRetido, 2) + Formatos.FormatarNumerico(ValorTotal, 2)
         + Formatos.FormatarNumerico(ValorDesconto, 2) + Formatos.FormatarNumerico(ValorIrpjRetido, 2)
         + Formatos.FormatarAlfanumerico(ReceitaTributavelCs1, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelCs2, 15)
         + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj1, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj2, 15)
         + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj3, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj4, 15);
      }

      /// <summary>Cria um novo objeto BST</summary>
      public static Bst Criar()
      {
         return new Bst();
      }

      /// <summary>Constrói o objeto BST</summary>
      protected Bst Build()
      {
         // Solretor and Xst are passed by reference, so the copy and the original share the same
         // sequences.
         return new Bst(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto, ValorIrpjRetido, Solretor, Xst);
      }

      /// <summary>Data em que foi baixado o título</summary>
      public Bst ComDataBaixa(System.DateTime databaixa)
      {
         DataBaixa = databaixa;
         return Build();
      }

      /// <summary>Valor da baixa do título</summary>
      public Bst ComValorBaixa(decimal valorbaixa)
      {
         ValorBaixa = valorbaixa;
         return Build();
      }

      /// <summary>Valor da multa do título</summary>
      public Bst ComValorMulta(decimal valormulta)
      {
         ValorMulta = valormulta;
         return Build();
      }

      /// <summary>Valor de "juros de mora" do título</summary>
      public Bst ComValorJuros(decimal valorjuros)
      {
         ValorJuros = valorjuros;
         return Build();
      }

      /// <summary>Valor da "Cofins Retido na Fonte" do título</summary>
      public Bst ComValorCofinsRetido(decimal valorcofinsretido)
      {
         ValorCofinsRetido = valorcofinsretido;
         return Build();
      }

      /// <summary>Valor da "Pis Retido na Fonte" do título</summary>
      public Bst ComValorPisRetido(decimal valorpisretido)
      {
         ValorPisRetido = valorpisretido;
         return Build();
      }

      /// <summary>Valor da "Csl Retido na Fonte" do título</summary>
      public Bst ComValorCslRetido(decimal valorcslretido)
      {
         ValorCslRetido = valorcslretido;
         return Build();
      }

      /// <summary>Valor total do título</summary>
      public Bst ComValorTotal(decimal valortotal)
      {
         ValorTotal = valortotal;
         return Build();
      }

      /// <summary>Valor do desconto do título</summary>
      public Bst ComValorDesconto(decimal valordesconto)
      {
         ValorDesconto = valordesconto;
         return Build();
      }

      /// <summary>Valor do "Irpj Retido na Fonte" do título</summary>
      public Bst ComValorIrpjRetido(decimal valorirpjretido)
      {
         ValorIrpjRetido = valorirpjretido;
         return Build();
      }

      /// <summary>Lista de registros de detalhe do rateio do título</summary>
      public Bst ComSolretor(IEnumerable<Solretor> solretor)
      {
         // A null list is stored as given; no check is made here.
         Solretor = solretor;
         return Build();
      }

      /// <summary>Lista de registros de deduções da nota fiscal</summary>
      public Bst ComXst(IEnumerable<Xst> xst)
      {
         Xst = xst;
         return Build();
      }
   }
}
