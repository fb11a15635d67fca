using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisEnergiaEletrica
{
    /// <summary>
    /// Write-off (baixa) record, tag "BEE". Every Com method changes this instance and then returns
    /// a new copy of it. Keeping an earlier reference and calling Com on it changes that reference
    /// too. Fields never set keep their defaults: zero amounts and DateTime.MinValue for DataBaixa.
    /// </summary>
    public class Bee : Interfaces.IRegistro
    {
        private Bee()
        {

        }

        /// <summary>
        /// Copy constructor used only by Build. The argument order must match Build's call, since
        /// most parameters are decimals and a swap would still compile.
        /// </summary>
        private Bee(DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido)
        {
            DataBaixa = databaixa;
            ValorBaixa = valorbaixa;
            ValorMulta = valormulta;
            ValorJuros = valorjuros;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorTotal = valortotal;
            ValorDesconto = valordesconto;
            ValorIrpjRetido = valorirpjretido;
        }

        public string Tipo => @"BEE";

        /// <summary>
        /// Data da baixa do documento. Formato: DDMMAAAA (data)
        /// </summary>
        public DateTime DataBaixa { get; protected set; }

        /// <summary>
        /// Valor da baixa do documento. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorBaixa { get; protected set; }

        /// <summary>
        /// Valor da multa. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorMulta { get; protected set; }

        /// <summary>
        /// Valor do juros. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorJuros { get; protected set; }

        /// <summary>
        /// Valor do COFINS retido na baixa. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorCofinsRetido { get; protected set; }

        /// <summary>
        /// Valor do PIS retido na baixa. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorPisRetido { get; protected set; }

        /// <summary>
        /// Valor do CSL retido. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorCslRetido { get; protected set; }

        /// <summary>
        /// Valor total da baixa + multa + juros. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorTotal { get; protected set; }

        /// <summary>
        /// Valor de desconto financeiro na baixa. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorDesconto { get; protected set; }

        /// <summary>
        /// Valor do IRPJ retido na baixa. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// Discriminação da parcela que sofreu retenção de CSLL. 15 caracteres (alfanumérico)
        /// </summary>
        public string ReceitaTributavelCs1 => string.Empty;

        /// <summary>
        /// Discriminação da parcela que sofreu retenção de CSLL. 15 caracteres (alfanumérico)
        /// </summary>
        public string ReceitaTributavelCs2 => string.Empty;

        /// <summary>
        /// Discriminação da parcela que sofreu retenção de IRPJ. 15 caracteres (alfanumérico)
        /// </summary>
        public string ReceitaTributavelIrpj1 => string.Empty;

        /// <summary>
        /// Discriminação da parcela que sofreu retenção de IRPJ. 15 caracteres (alfanumérico)
        /// </summary>
        public string ReceitaTributavelIrpj2 => string.Empty;

        /// <summary>
        /// Discriminação da parcela que sofreu retenção de IRPJ. 15 caracteres (alfanumérico)
        /// </summary>
        public string ReceitaTributavelIrpj3 => string.Empty;

        /// <summary>
        /// Discriminação da parcela que sofreu retenção de IRPJ. 15 caracteres (alfanumérico)
        /// </summary>
        public string ReceitaTributavelIrpj4 => string.Empty;

        /// <summary>
        /// The concatenation order is the column layout of the record. Moving, adding or dropping a
        /// term shifts every column after it. The six ReceitaTributavel fields always pass an empty
        /// string at width 15.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo

                + Formatos.FormatarData(DataBaixa)

                + Formatos.FormatarNumerico(ValorBaixa, 2)

                + Formatos.FormatarNumerico(ValorMulta, 2)

                + Formatos.FormatarNumerico(ValorJuros, 2)

                + Formatos.FormatarNumerico(ValorCofinsRetido, 2)

                + Formatos.FormatarNumerico(ValorPisRetido, 2)

                + Formatos.FormatarNumerico(ValorCslRetido, 2)

                + Formatos.FormatarNumerico(ValorTotal, 2)

                + Formatos.FormatarNumerico(ValorDesconto, 2)

                + Formatos.FormatarNumerico(ValorIrpjRetido, 2)

                + Formatos.FormatarAlfanumerico(ReceitaTributavelCs1, 15)

                + Formatos.FormatarAlfanumerico(ReceitaTributavelCs2, 15)

                + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj1, 15)

                + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj2, 15)

                + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj3, 15)

                + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj4, 15);
        }

        /// <summary>
        /// Returns a new instance with the same values. Tee-style collections are not used here, so
        /// the copy holds only values and nothing is shared.
        /// </summary>
        protected Bee Build()
        {
            return new Bee(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido,
                ValorTotal, ValorDesconto, ValorIrpjRetido);
        }

        /// <summary>
        /// Entry point for chaining, for example Bee.Criar().ComDataBaixa(d).ComValorBaixa(10m).
        /// Each call returns the copy the next call works on.
        /// </summary>
        public static Bee Criar() => new Bee();

        public Bee ComDataBaixa(DateTime databaixa)
        {
            DataBaixa = databaixa;

            return Build();
        }

        public Bee ComValorBaixa(decimal valorbaixa)
        {
            ValorBaixa = valorbaixa;

            return Build();
        }

        public Bee ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;

            return Build();
        }

        public Bee ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;

            return Build();
        }

        public Bee ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Bee ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }

        public Bee ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;

            return Build();
        }

        public Bee ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;

            return Build();
        }

        public Bee ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }

        public Bee ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;

            return Build();
        }
    }

    /// <summary>
    /// Invoice record, tag "FEE". It holds its payable titles in Tee, but ObterLinha writes only
    /// this record's own fields, so Tee lines are never part of this line. TipoOperacao is always
    /// "1", and TipoDocumentoFatura is always "1" written at width 6.
    /// </summary>
    public class Fee : Interfaces.IRegistro
    {
        private Fee()
        {

        }

        /// <summary>
        /// Keep the argument order in step with Build. ValorFatura and ValorDesconto are both
        /// decimals, so swapping them would compile.
        /// </summary>
        private Fee(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Tee> tee)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            // Stores the reference, so the copy and the source share the same sequence. A lazy
            // query passed in is evaluated each time it is enumerated.
            Tee = tee;
        }

        public string Tipo => @"FEE";

        /// <summary>
        /// Número da fatura. 60 caracteres (alfanumérico)
        /// </summary>
        public string NumeroFatura { get; protected set; }

        /// <summary>
        /// Informe o padrão 1 (um) para tipo da operação. 1 caracter (alfanumérico)
        /// </summary>
        public string TipoOperacao => @"1";

        /// <summary>
        /// Tipo do documento. 6 caracteres (alfanumérico)
        /// </summary>
        public string TipoDocumentoFatura => @"1";

        /// <summary>
        /// Valor da fatura. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorFatura { get; protected set; }

        /// <summary>
        /// Valor do desconto da fatura. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorDesconto { get; protected set; }

        /// <summary>
        /// Null until ComTee is called.
        /// </summary>
        public IEnumerable<Tee> Tee { get; protected set; }

        /// <summary>
        /// Tee is not written here. The fixed columns are: tag, 60-character invoice number,
        /// 1-character operation, 6-character document type, then the two amounts.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo

                + Formatos.FormatarAlfanumerico(NumeroFatura, 60)

                + Formatos.FormatarAlfanumerico(TipoOperacao, 1)

                + Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6)

                + Formatos.FormatarNumerico(ValorFatura, 2)

                + Formatos.FormatarNumerico(ValorDesconto, 2);
        }

        /// <summary>
        /// Copies the values but shares the Tee sequence with this instance.
        /// </summary>
        protected Fee Build()
        {
            return new Fee(NumeroFatura, ValorFatura, ValorDesconto, Tee);
        }

        public static Fee Criar() => new Fee();

        /// <summary>
        /// Takes a number and stores its default ToString text. A negative value would keep its
        /// minus sign in the 60-character field.
        /// </summary>
        public Fee ComNumeroFatura(long numerofatura)
        {
            NumeroFatura = numerofatura.ToString();

            return Build();
        }

        public Fee ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;

            return Build();
        }

        public Fee ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }

        public Fee ComTee(IEnumerable<Tee> tee)
        {
            Tee = tee;

            return Build();
        }
    }

    /// <summary>
    /// Consumption-charge record, tag "ICE", with four numeric columns in a fixed order. Com
    /// methods behave as in Bee: they change this instance and return a copy.
    /// </summary>
    public class Ice : Interfaces.IRegistro
    {
        private Ice()
        {

        }

        /// <summary>
        /// The four parameters are all decimals, so the order must match Build's call.
        /// </summary>
        private Ice(decimal demandafaturada, decimal valordemanda, decimal energiareativafaturado, decimal valorenergiareativa)
        {
            DemandaFaturada = demandafaturada;
            ValorDemanda = valordemanda;
            EnergiaReativaFaturado = energiareativafaturado;
            ValorEnergiaReativa = valorenergiareativa;
        }

        public string Tipo => @"ICE";

        /// <summary>
        /// Demanda total faturada. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal DemandaFaturada { get; protected set; }

        /// <summary>
        /// Valor da demanda total. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorDemanda { get; protected set; }

        /// <summary>
        /// Energia reativa faturada. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal EnergiaReativaFaturado { get; protected set; }

        /// <summary>
        /// Valor da energia reativa. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorEnergiaReativa { get; protected set; }

        /// <summary>
        /// Column order is demand quantity, demand value, reactive energy quantity, reactive energy
        /// value. Reordering these terms silently swaps columns.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo

                + Formatos.FormatarNumerico(DemandaFaturada, 2)

                + Formatos.FormatarNumerico(ValorDemanda, 2)

                + Formatos.FormatarNumerico(EnergiaReativaFaturado, 2)

                + Formatos.FormatarNumerico(ValorEnergiaReativa, 2);
        }

        protected Ice Build()
        {
            return new Ice(DemandaFaturada, ValorDemanda, EnergiaReativaFaturado, ValorEnergiaReativa);
        }

        public static Ice Criar() => new Ice();

        public Ice ComDemandaFaturada(decimal demandafaturada)
        {
            DemandaFaturada = demandafaturada;

            return Build();
        }

        public Ice ComValorDemanda(decimal valordemanda)
        {
            ValorDemanda = valordemanda;

            return Build();
        }

        public Ice ComEnergiaReativaFaturado(decimal energiareativafaturado)
        {
            EnergiaReativaFaturado = energiareativafaturado;

            return Build();
        }

        public Ice ComValorEnergiaReativa(decimal valorenergiareativa)
        {
            ValorEnergiaReativa = valorenergiareativa;

            return Build();
        }

    }

    /// <summary>
    /// Process-code record, tag "PRL". CodigoProcesso is null until ComCodigoProcesso is called.
    /// </summary>
    public class Prl : Interfaces.IRegistro
    {
        private Prl()
        {

        }

        private Prl(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
        }

        public string Tipo => @"PRL";

        /// <summary>
        /// Código do Processo a ser utilizado pelo LANCHATER. 5 caracteres (alfanumérico)
        /// </summary>
        public string CodigoProcesso { get; protected set; }

        /// <summary>
        /// The code is written at width 5.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo

                + Formatos.FormatarAlfanumerico(CodigoProcesso, 5);
        }

        protected Prl Build()
        {
            return new Prl(CodigoProcesso);
        }

        public static Prl Criar() => new Prl();

        public Prl ComCodigoProcesso(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;

            return Build();
        }


    }

    /// <summary>
    /// Payable-title record, tag "TEE". Its write-offs live in Bee, and ObterLinha does not write
    /// them. DataVencimento stays DateTime.MinValue if never set.
    /// </summary>
    public class Tee : Interfaces.IRegistro
    {
        private Tee()
        {

        }

        /// <summary>
        /// Five of the parameters are decimals, so the argument order must match Build's call
        /// exactly.
        /// </summary>
        private Tee(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Bee> bee)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            // The reference is shared with the source instance, not duplicated.
            Bee = bee;
        }

        public string Tipo => @"TEE";

        /// <summary>
        /// Título a pagar. 20 caracteres (alfanumérico)
        /// </summary>
        public string Titulo { get; protected set; }

        /// <summary>
        /// Data de vencimento do título a pagar (DDMMAAAA). 8 caracteres (data)
        /// </summary>
        public DateTime DataVencimento { get; protected set; }

        /// <summary>
        /// Valor do título a pagar. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorTitulo { get; protected set; }

        /// <summary>
        /// Valor do COFINS retido por título. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorCofinsRetido { get; protected set; }

        /// <summary>
        /// Valor do PIS retido por título. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorPisRetido { get; protected set; }

        /// <summary>
        /// Valor do CSL retido por título. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorCslRetido { get; protected set; }

        /// <summary>
        /// Valor do IRPJ retido por título. 13 inteiros + 2 decimais (numérico)
        /// </summary>
        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// Null until ComBee is called.
        /// </summary>
        public IEnumerable<Bee> Bee { get; protected set; }

        /// <summary>
        /// Column layout: tag, 20-character title, due date, then title value and the retained
        /// COFINS, PIS, CSL and IRPJ, in that order.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo

                + Formatos.FormatarAlfanumerico(Titulo, 20)

                + Formatos.FormatarData(DataVencimento)

                + Formatos.FormatarNumerico(ValorTitulo, 2)

                + Formatos.FormatarNumerico(ValorCofinsRetido, 2)

                + Formatos.FormatarNumerico(ValorPisRetido, 2)

                + Formatos.FormatarNumerico(ValorCslRetido, 2)

                + Formatos.FormatarNumerico(ValorIrpjRetido, 2);
        }

        /// <summary>
        /// Copies the values but shares the Bee sequence with this instance.
        /// </summary>
        protected Tee Build()
        {
            return new Tee(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bee);
        }

        public static Tee Criar() => new Tee();

        public Tee ComTitulo(string titulo)
        {
            Titulo = titulo;

            return Build();
        }

        public Tee ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;

            return Build();
        }

        public Tee ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;

            return Build();
        }

        public Tee ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Tee ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }

        public Tee ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;

            return Build();
        }

        public Tee ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;

            return Build();
        }

        /// <summary>
        /// Replaces the whole sequence rather than appending to it. Calling ComBee twice keeps only
        /// the last sequence.
        /// </summary>
        public Tee ComBee(IEnumerable<Bee> bee)
        {
            Bee = bee;

            return Build();
        }
    }
}
