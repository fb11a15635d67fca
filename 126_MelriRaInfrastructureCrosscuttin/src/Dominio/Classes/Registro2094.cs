/*
 * Builds a "2094" record of export data and renders it as one text line. The record holds a
 * declaration block (number, date, endorsement date, currency code, dispatch value, nature), a
 * shipping document block (number, date, type) and a registration block (number, date). Like the
 * sibling records, it is filled through Com methods. Each one sets one property on the current
 * object and returns a new copy from Build, so earlier references also hold the values set before
 * the copy. ObterLinha writes all eleven fields after the type, with the four dates formatted as
 * "dd/MM/yyyy", and finishes with Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

    public class Registro2094 : IRegistro
    {
        /// <summary>
        /// Entry point for Criar. Every number starts at zero, each string at null and each date at
        /// default(DateTime) until set.
        /// </summary>
        private Registro2094()
        {
        }

        /// <summary>
        /// Used only by Build. Four DateTime parameters and three long parameters appear in this
        /// list, so the argument order in Build must match it; a swap between same-typed dates or
        /// numbers compiles and puts the wrong value in the column.
        /// </summary>
        private Registro2094(long declaracaoexportacaonumero, DateTime declaracaoexportacaodata, DateTime declaracaoexportacaodataaverbacao, int declaracaoexportacaocodigomoeda, decimal declaracaoexportacaovalordespacho, string declaracaoexportacaonaturezaexportacao, long conhecimentoembarquenumero, DateTime conhecimentoembarquedata, string conhecimentoembarquetipo, long registroexportacaonumero, DateTime registroexportacaodata)
        {
            this.DeclaracaoExportacaoNumero = declaracaoexportacaonumero;
            this.DeclaracaoExportacaoData = declaracaoexportacaodata;
            this.DeclaracaoExportacaoDataAverbacao = declaracaoexportacaodataaverbacao;
            this.DeclaracaoExportacaoCodigoMoeda = declaracaoexportacaocodigomoeda;
            this.DeclaracaoExportacaoValorDespacho = declaracaoexportacaovalordespacho;
            this.DeclaracaoExportacaoNaturezaExportacao = declaracaoexportacaonaturezaexportacao;
            this.ConhecimentoEmbarqueNumero = conhecimentoembarquenumero;
            this.ConhecimentoEmbarqueData = conhecimentoembarquedata;
            this.ConhecimentoEmbarqueTipo = conhecimentoembarquetipo;
            this.RegistroExportacaoNumero = registroexportacaonumero;
            this.RegistroExportacaoData = registroexportacaodata;
        }


        public string Tipo
        {
            get
            {
                return "2094";
            }
        }

        public long DeclaracaoExportacaoNumero
        {
            get;
            protected set;
        }

        /// <summary>
        /// Like the other three dates, this is formatted only as a day, month and year. Any
        /// time-of-day part set on it does not appear in the line.
        /// </summary>
        public DateTime DeclaracaoExportacaoData
        {
            get;
            protected set;
        }

        /// <summary>
        /// An unset endorsement date remains default(DateTime) and is still written, since
        /// ObterLinha has no condition for missing dates.
        /// </summary>
        public DateTime DeclaracaoExportacaoDataAverbacao
        {
            get;
            protected set;
        }

        /// <summary>
        /// Written as a plain integer with Constantes.NUM_ZERO; no lookup against any currency
        /// table happens here.
        /// </summary>
        public int DeclaracaoExportacaoCodigoMoeda
        {
            get;
            protected set;
        }

        /// <summary>
        /// The only decimal in this record; it is formatted with Constantes.NUM_DOIS.
        /// </summary>
        public decimal DeclaracaoExportacaoValorDespacho
        {
            get;
            protected set;
        }

        /// <summary>
        /// Text passed to FormatarAlfanumerico as is; no check against any set of allowed values is
        /// made here.
        /// </summary>
        public string DeclaracaoExportacaoNaturezaExportacao
        {
            get;
            protected set;
        }

        public long ConhecimentoEmbarqueNumero
        {
            get;
            protected set;
        }

        public DateTime ConhecimentoEmbarqueData
        {
            get;
            protected set;
        }

        /// <summary>
        /// Stored and written as free text, with no check here.
        /// </summary>
        public string ConhecimentoEmbarqueTipo
        {
            get;
            protected set;
        }

        public long RegistroExportacaoNumero
        {
            get;
            protected set;
        }

        public DateTime RegistroExportacaoData
        {
            get;
            protected set;
        }

        public string ObterLinha()
        {
            // Column order is declaration block, shipping document block, then registration block.
            // Each date uses the literal "dd/MM/yyyy" pattern rather than a shared constant, so
            // changing the date format means editing each call.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(DeclaracaoExportacaoNumero, Constantes.NUM_ZERO) +
                    Formatos.FormatarData(DeclaracaoExportacaoData, "dd/MM/yyyy") +
                    Formatos.FormatarData(DeclaracaoExportacaoDataAverbacao, "dd/MM/yyyy") +
                    Formatos.FormatarNumerico(DeclaracaoExportacaoCodigoMoeda, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(DeclaracaoExportacaoValorDespacho, Constantes.NUM_DOIS) +
                    Formatos.FormatarAlfanumerico(DeclaracaoExportacaoNaturezaExportacao, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(ConhecimentoEmbarqueNumero, Constantes.NUM_ZERO) +
                    Formatos.FormatarData(ConhecimentoEmbarqueData, "dd/MM/yyyy") +
                    Formatos.FormatarAlfanumerico(ConhecimentoEmbarqueTipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(RegistroExportacaoNumero, Constantes.NUM_ZERO) +
                    Formatos.FormatarData(RegistroExportacaoData, "dd/MM/yyyy") +
                    Formatos.Delimitador;
        }

        /// <summary>
        /// Declared after ObterLinha, but the flow is the usual one: get an empty object here, then
        /// chain Com calls, each of which returns the latest copy.
        /// </summary>
        public static Registro2094 Criar()
        {
            return new Registro2094();
        }

        /// <summary>
        /// Passes all eleven current values to the private constructor. A property missing from
        /// this call would reset to its default on the next Com call.
        /// </summary>
        protected Registro2094 Build()
        {
            return new Registro2094(DeclaracaoExportacaoNumero,
                                          DeclaracaoExportacaoData,
                                          DeclaracaoExportacaoDataAverbacao,
                                          DeclaracaoExportacaoCodigoMoeda,
                                          DeclaracaoExportacaoValorDespacho,
                                          DeclaracaoExportacaoNaturezaExportacao,
                                          ConhecimentoEmbarqueNumero,
                                          ConhecimentoEmbarqueData,
                                          ConhecimentoEmbarqueTipo,
                                          RegistroExportacaoNumero,
                                          RegistroExportacaoData);
        }

        /// <summary>
        /// Mutates this object before copying, so an instance reused for a second export record
        /// still carries every value set for the first.
        /// </summary>
        public Registro2094 ComDeclaracaoExportacaoNumero(long declaracaoexportacaonumero)
        {
            this.DeclaracaoExportacaoNumero = declaracaoexportacaonumero;
            return this.Build();
        }

        public Registro2094 ComDeclaracaoExportacaoData(DateTime declaracaoexportacaodata)
        {
            this.DeclaracaoExportacaoData = declaracaoexportacaodata;
            return this.Build();
        }

        public Registro2094 ComDeclaracaoExportacaoDataAverbacao(DateTime declaracaoexportacaodataaverbacao)
        {
            this.DeclaracaoExportacaoDataAverbacao = declaracaoexportacaodataaverbacao;
            return this.Build();
        }

        public Registro2094 ComDeclaracaoExportacaoCodigoMoeda(int declaracaoexportacaocodigomoeda)
        {
            this.DeclaracaoExportacaoCodigoMoeda = declaracaoexportacaocodigomoeda;
            return this.Build();
        }

        public Registro2094 ComDeclaracaoExportacaoValorDespacho(decimal declaracaoexportacaovalordespacho)
        {
            this.DeclaracaoExportacaoValorDespacho = declaracaoexportacaovalordespacho;
            return this.Build();
        }

        public Registro2094 ComDeclaracaoExportacaoNaturezaExportacao(string declaracaoexportacaonaturezaexportacao)
        {
            this.DeclaracaoExportacaoNaturezaExportacao = declaracaoexportacaonaturezaexportacao;
            return this.Build();
        }

        public Registro2094 ComConhecimentoEmbarqueNumero(long conhecimentoembarquenumero)
        {
            this.ConhecimentoEmbarqueNumero = conhecimentoembarquenumero;
            return this.Build();
        }

        public Registro2094 ComConhecimentoEmbarqueData(DateTime conhecimentoembarquedata)
        {
            this.ConhecimentoEmbarqueData = conhecimentoembarquedata;
            return this.Build();
        }

        public Registro2094 ComConhecimentoEmbarqueTipo(string conhecimentoembarquetipo)
        {
            this.ConhecimentoEmbarqueTipo = conhecimentoembarquetipo;
            return this.Build();
        }

        public Registro2094 ComRegistroExportacaoNumero(long registroexportacaonumero)
        {
            this.RegistroExportacaoNumero = registroexportacaonumero;
            return this.Build();
        }

        /// <summary>
        /// Last field of the line. Unset, it writes default(DateTime) through FormatarData like the
        /// other dates.
        /// </summary>
        public Registro2094 ComRegistroExportacaoData(DateTime registroexportacaodata)
        {
            this.RegistroExportacaoData = registroexportacaodata;
            return this.Build();
        }
    }
}
