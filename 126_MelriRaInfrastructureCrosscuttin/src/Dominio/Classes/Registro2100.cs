/*
 * Represents a type 2100 record of nine values, six prefixed DeclaracaoExportacao and three
 * prefixed ConhecimentoEmbarque, and renders them as one line. Creation starts from Criar, and
 * each Com method writes one value onto the current instance and returns a new copy built from all
 * values. ObterLinha then serialises the result. Three of the fields are dates, so any left unset
 * reach the line as DateTime.MinValue.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2100 : Interfaces.IRegistro
    {
        /// <summary>
        /// Private, so values enter only through the Com methods. A record built from Criar alone
        /// has null strings, zero for the currency code and the amount, and DateTime.MinValue for
        /// the three dates.
        /// </summary>
        private Registro2100()
        { }

        /// <summary>
        /// Build passes values by position. DeclaracaoExportacaoData and
        /// DeclaracaoExportacaoDataAverbacao are adjacent DateTime parameters, so swapping them
        /// would compile and exchange the two dates in the line.
        /// </summary>
        private Registro2100(string declaracaoexportacaonumero, DateTime declaracaoexportacaodata, DateTime declaracaoexportacaodataaverbacao, 
            int declaracaoexportacaocodigomoeda, decimal declaracaoexportacaovalordespacho, string declaracaoexportacaonaturezaexportacao, 
            string conhecimentoembarquenumero, DateTime conhecimentoembarquedata, string conhecimentoembarquetipo)
        {
            DeclaracaoExportacaoNumero = declaracaoexportacaonumero;
            DeclaracaoExportacaoData = declaracaoexportacaodata;
            DeclaracaoExportacaoDataAverbacao = declaracaoexportacaodataaverbacao;
            DeclaracaoExportacaoCodigoMoeda = declaracaoexportacaocodigomoeda;
            DeclaracaoExportacaoValorDespacho = declaracaoexportacaovalordespacho;
            DeclaracaoExportacaoNaturezaExportacao = declaracaoexportacaonaturezaexportacao;
            ConhecimentoEmbarqueNumero = conhecimentoembarquenumero;
            ConhecimentoEmbarqueData = conhecimentoembarquedata;
            ConhecimentoEmbarqueTipo = conhecimentoembarquetipo;
        }

        public string Tipo { get { return "2100"; } }
        public string DeclaracaoExportacaoNumero { get; protected set; }
        public DateTime DeclaracaoExportacaoData { get; protected set; }
        public DateTime DeclaracaoExportacaoDataAverbacao { get; protected set; }
        public int DeclaracaoExportacaoCodigoMoeda { get; protected set; }
        public decimal DeclaracaoExportacaoValorDespacho { get; protected set; }
        public string DeclaracaoExportacaoNaturezaExportacao { get; protected set; }
        public string ConhecimentoEmbarqueNumero { get; protected set; }
        public DateTime ConhecimentoEmbarqueData { get; protected set; }
        public string ConhecimentoEmbarqueTipo { get; protected set; }

        public static Registro2100 Criar()
        {
            return new Registro2100();
        }

        /// <summary>
        /// Returns a separate object with the nine current values. Chained calls keep every earlier
        /// value because each copy is taken after the latest assignment.
        /// </summary>
        protected Registro2100 Build()
        {
            return new Registro2100(DeclaracaoExportacaoNumero, DeclaracaoExportacaoData, DeclaracaoExportacaoDataAverbacao, 
                DeclaracaoExportacaoCodigoMoeda, DeclaracaoExportacaoValorDespacho, DeclaracaoExportacaoNaturezaExportacao, 
                ConhecimentoEmbarqueNumero, ConhecimentoEmbarqueData, ConhecimentoEmbarqueTipo);
        }

        public Registro2100 ComDeclaracaoExportacaoNumero(string declaracaoexportacaonumero)
        {
            DeclaracaoExportacaoNumero = declaracaoexportacaonumero;
            return Build();
        }

        public Registro2100 ComDeclaracaoExportacaoData(DateTime declaracaoexportacaodata)
        {
            DeclaracaoExportacaoData = declaracaoexportacaodata;
            return Build();
        }

        public Registro2100 ComDeclaracaoExportacaoDataAverbacao(DateTime declaracaoexportacaodataaverbacao)
        {
            DeclaracaoExportacaoDataAverbacao = declaracaoexportacaodataaverbacao;
            return Build();
        }

        /// <summary>
        /// The currency code is an int and goes to FormatarNumerico with no second argument.
        /// DeclaracaoExportacaoValorDespacho, by contrast, is passed with 2.
        /// </summary>
        public Registro2100 ComDeclaracaoExportacaoCodigoMoeda(int declaracaoexportacaocodigomoeda)
        {
            DeclaracaoExportacaoCodigoMoeda = declaracaoexportacaocodigomoeda;
            return Build();
        }

        public Registro2100 ComDeclaracaoExportacaoValorDespacho(decimal declaracaoexportacaovalordespacho)
        {
            DeclaracaoExportacaoValorDespacho = declaracaoexportacaovalordespacho;
            return Build();
        }

        public Registro2100 ComDeclaracaoExportacaoNaturezaExportacao(string declaracaoexportacaonaturezaexportacao)
        {
            DeclaracaoExportacaoNaturezaExportacao = declaracaoexportacaonaturezaexportacao;
            return Build();
        }

        public Registro2100 ComConhecimentoEmbarqueNumero(string conhecimentoembarquenumero)
        {
            ConhecimentoEmbarqueNumero = conhecimentoembarquenumero;
            return Build();
        }

        public Registro2100 ComConhecimentoEmbarqueData(DateTime conhecimentoembarquedata)
        {
            ConhecimentoEmbarqueData = conhecimentoembarquedata;
            return Build();
        }

        public Registro2100 ComConhecimentoEmbarqueTipo(string conhecimentoembarquetipo)
        {
            ConhecimentoEmbarqueTipo = conhecimentoembarquetipo;
            return Build();
        }

        /// <summary>
        /// Writes Tipo, then the declaration number, both declaration dates, the currency code, the
        /// amount and the nature, followed by the three ConhecimentoEmbarque values, and closes
        /// with Formatos.Delimitador. Every date uses the dd/MM/yyyy pattern. Anything that reads
        /// the output depends on this order.
        /// </summary>
        public string ObterLinha()
        {
            string Linha = string.Empty;
            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(DeclaracaoExportacaoNumero);
            Linha += Formatos.FormatarData(DeclaracaoExportacaoData, "dd/MM/yyyy");
            Linha += Formatos.FormatarData(DeclaracaoExportacaoDataAverbacao, "dd/MM/yyyy");
            Linha += Formatos.FormatarNumerico(DeclaracaoExportacaoCodigoMoeda);
            Linha += Formatos.FormatarNumerico(DeclaracaoExportacaoValorDespacho, 2);
            Linha += Formatos.FormatarAlfanumerico(DeclaracaoExportacaoNaturezaExportacao);
            Linha += Formatos.FormatarAlfanumerico(ConhecimentoEmbarqueNumero);
            Linha += Formatos.FormatarData(ConhecimentoEmbarqueData, "dd/MM/yyyy");
            Linha += Formatos.FormatarAlfanumerico(ConhecimentoEmbarqueTipo);
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
