/*
 * Models one DSS record of a service-output fiscal export and renders it as a single text line.
 * Instances start empty from Criar() and are filled through Com* methods. Each Com* method writes
 * its value into the current object, then Build() copies the fields into a new Dss, and the chain
 * continues on that copy. Several output fields are not stored as given. Especie, NumeroFinal,
 * TomadorServico and IssRetido are worked out when read, and Serie is converted when set, from
 * _modelo, _municipioEmpresa, ChaveEletronica and Cancelado. ObterLinha concatenates the formatted
 * fields in a fixed order, while the child collections and Fds are only carried along.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    /// <summary>
    /// Both constructors are private, so outside code can only get an instance from Criar() and the
    /// Com* chain that follows it.
    /// </summary>
    public class Dss : IRegistro
    {
        #region Campos

        /// <summary>
        /// Model code kept out of the public surface. It is not written to the line itself, but it
        /// feeds the Especie getter and the Serie conversion in ComSerie.
        /// </summary>
        private string _modelo;

        /// <summary>
        /// Company municipality code, read by Especie, NumeroFinal and ComSerie, so changing it
        /// changes what those three produce. It stays 0 until ComMunicipioEmpresa is called.
        /// </summary>
        private int _municipioEmpresa;

        /// <summary>
        /// Raw final number as supplied. The public NumeroFinal passes it through a helper together
        /// with the municipality and whether an electronic key is present.
        /// </summary>
        private string _numeroFinal;

        /// <summary>
        /// Kept as an int so the public TomadorServico can turn it into text, or blank it for
        /// cancelled documents.
        /// </summary>
        private int _tomadorServico;

        /// <summary>
        /// Kept as a bool so the public IssRetido can map it to a one-letter code, or blank it for
        /// cancelled documents.
        /// </summary>
        private bool _issRetido;

        #endregion

        #region Construtores

        /// <summary>
        /// Empty instance used only by Criar(). Every field starts at its type default: null
        /// strings and collections, 0, false, and DateTime.MinValue for the dates.
        /// </summary>
        private Dss()
        {
        }

        /// <summary>
        /// Full constructor used only by Build(). It assigns each argument to the matching property
        /// or private field of the new instance.
        /// </summary>
        private Dss(string estabelecimento,
            DateTime dataemissao,
            bool formulariocontinuo,
            string numeroinicial,
            string numerofinal,
            bool cancelado,
            decimal valorbruto,
            int tomadorservico,
            bool issretido,
            string servico,
            decimal receitatributavelcofins,
            decimal receitatributavelpis,
            decimal receitatributavelcsl1,
            decimal receitatributavelcsl2,
            decimal receitatributavelirpj1,
            decimal receitatributavelirpj2,
            decimal receitatributavelirpj3,
            decimal receitatributavelirpj4,
            decimal cofinsretidofonte,
            decimal pisretidofonte,
            decimal cslretidofonte,
            decimal irpjretidofonte,
            decimal inssretidofonte,
            decimal irrfretidofonte,
            string amidf,
            string serie,
            string observacao,
            string chaveeletronica,
            DateTime dataprestacao,
            bool valorpagosus,
            decimal valordescontos,
            decimal valordeducoes,
            decimal valortotal,
            string codigocontabil,
            string fatura,
            IEnumerable<Its> its,
            IEnumerable<Bnf> bnf,
            IEnumerable<Ovd> ovd,
            Fds fds,
            IEnumerable<Pss> pss,
            string modelo,
            int municipioEmpresa)
        {
            Fatura = fatura;
            Estabelecimento = estabelecimento;
            DataEmissao = dataemissao;
            FormularioContinuo = formulariocontinuo;
            NumeroInicial = numeroinicial;
            _numeroFinal = numerofinal;
            Cancelado = cancelado;
            ValorBruto = valorbruto;
            _tomadorServico = tomadorservico;
            _issRetido = issretido;
            Servico = servico;
            ReceitaTributavelCofins = receitatributavelcofins;
            ReceitaTributavelPis = receitatributavelpis;
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            CofinsRetidoFonte = cofinsretidofonte;
            PisRetidoFonte = pisretidofonte;
            CslRetidoFonte = cslretidofonte;
            IrpjRetidoFonte = irpjretidofonte;
            InssRetidoFonte = inssretidofonte;
            IrrfRetidoFonte = irrfretidofonte;
            Amidf = amidf;
            Serie = serie;
            Observacao = observacao;
            ChaveEletronica = chaveeletronica;
            DataPrestacao = dataprestacao;
            ValorPagoSus = valorpagosus;
            ValorDescontos = valordescontos;
            ValorDeducoes = valordeducoes;
            ValorTotal = valortotal;
            CodigoContabil = codigocontabil;
            Its = its;
            Bnf = bnf;
            Ovd = ovd;
            Fds = fds;
            Pss = pss;
            _modelo = modelo;
            _municipioEmpresa = municipioEmpresa;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Fixed record identifier, written first on every line ObterLinha produces.
        /// </summary>
        public string Tipo
        {
            get { return "DSS"; }
        }

        public string Estabelecimento { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        public string Especie
        {
            // Computed on every read from the model, the series, the municipality and whether
            // ChaveEletronica is non-empty. The result therefore follows the latest values of all
            // four, whatever order they were set in.
            get { return HelperEspecies.ObterEspecieIss(_modelo, Serie, _municipioEmpresa, !string.IsNullOrEmpty(ChaveEletronica)); }
        }

        public bool FormularioContinuo { get; protected set; }

        public string NumeroInicial { get; protected set; }

        /// <summary>
        /// Worked out on every read. A null or empty ChaveEletronica counts as no electronic key
        /// when the helper is called.
        /// </summary>
        public string NumeroFinal { get { return HelperNumeroFinalSaidaServico.ObterNumeroFinal(_numeroFinal, !string.IsNullOrEmpty(ChaveEletronica), _municipioEmpresa); } }

        public bool Cancelado { get; protected set; }

        public decimal ValorBruto { get; protected set; }

        /// <summary>
        /// Example: a _tomadorServico of 123 gives "123". If Cancelado is true the field is ""
        /// regardless of the code.
        /// </summary>
        public string TomadorServico { get { return Cancelado ? "" : _tomadorServico.ToString(); } }

        public string IssRetido
        {
            get
            {
                // Cancelled documents leave the flag blank. Otherwise true gives "S" and false
                // gives "N", so the value always fits the 1-wide slot in ObterLinha.
                return Cancelado ? "" : _issRetido ? "S" : "N";
            }
        }

        public string Servico { get; protected set; }

        public decimal ReceitaTributavelCofins { get; protected set; }

        public decimal ReceitaTributavelPis { get; protected set; }

        public decimal ReceitaTributavelCsl1 { get; protected set; }

        public decimal ReceitaTributavelCsl2 { get; protected set; }

        public decimal ReceitaTributavelIrpj1 { get; protected set; }

        public decimal ReceitaTributavelIrpj2 { get; protected set; }

        public decimal ReceitaTributavelIrpj3 { get; protected set; }

        public decimal ReceitaTributavelIrpj4 { get; protected set; }

        public decimal CofinsRetidoFonte { get; protected set; }

        public decimal PisRetidoFonte { get; protected set; }

        public decimal CslRetidoFonte { get; protected set; }

        public decimal IrpjRetidoFonte { get; protected set; }

        public decimal InssRetidoFonte { get; protected set; }

        public decimal IrrfRetidoFonte { get; protected set; }

        public string Amidf { get; protected set; }

        /// <summary>
        /// S - NFS FATURA OU NFS (bilhete,Rodoviária,Aéreo,etc)
        /// H - DOCUMENTO DE ARRECADAÇÃO DE SERVIÇO HOSPITALAR
        /// D - DOCUMENTO DE ARRECADAÇÃO
        /// F - FATURA PARA CLIENTES DIVERSOS DOS DE SERVIÇO DE ENERGIA ELETRICA , TELEFONIA, INTERNET, CAPITALIZAÇÃO, ... 
        /// </summary>
        public string Fatura { get; protected set; }

        /// <summary>
        /// Atenção: Séries de Nota Fiscal de Servio que não são possíveis de conversão, mesmo que presente na tabela, será exportado vazio.
        /// </summary>
        public string Serie { get; protected set; }

        public string Observacao { get; protected set; }

        public string ChaveEletronica { get; protected set; }

        public DateTime DataPrestacao { get; protected set; }

        /// <summary>
        /// Output as a boolean through FormatarBoleano, like FormularioContinuo and Cancelado.
        /// </summary>
        public bool ValorPagoSus { get; protected set; }

        public decimal ValorDescontos { get; protected set; }
        public decimal ValorDeducoes { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// Always "0". No field, setter or Com* method can change it.
        /// </summary>
        public string PrestadorServicosObraConstrucaoCivil { get { return "0"; } }

        /// <summary>
        /// Always empty, but it still takes its 1-wide slot at the end of the line.
        /// </summary>
        public string Cno { get { return string.Empty; } }

        /// <summary>
        /// Its, Bnf, Ovd, Fds and Pss are copied along by Build but are not part of the text
        /// ObterLinha produces.
        /// </summary>
        public IEnumerable<Its> Its { get; protected set; }

        public IEnumerable<Bnf> Bnf { get; protected set; }

        public IEnumerable<Ovd> Ovd { get; protected set; }

        public Fds Fds { get; protected set; }

        public IEnumerable<Pss> Pss { get; protected set; }

        #endregion

        #region Metodos

        /// <summary>
        /// Builds the record by appending Tipo and then each field through a Formatos call, in a
        /// fixed order. That order defines the layout, so moving one call shifts the position of
        /// every field after it. Strings go through FormatarAlfanumerico with a width, decimals
        /// through FormatarNumerico with 2, and dates and booleans through their own formatters.
        /// </summary>
        public string ObterLinha()
        {
            var stringBuilder = new StringBuilder();

            // Computed properties are read at this point, so Especie, NumeroFinal, TomadorServico
            // and IssRetido reflect the state at the moment the line is produced. Observacao is
            // the only alphanumeric field passed a width of 0.
            stringBuilder.Append(Tipo +
                Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                Formatos.FormatarData(DataEmissao) +
                Formatos.FormatarAlfanumerico(Especie, 2) +
                Formatos.FormatarBoleano(FormularioContinuo) +
                Formatos.FormatarAlfanumerico(NumeroInicial, 15) +
                Formatos.FormatarAlfanumerico(NumeroFinal, 15) +
                Formatos.FormatarBoleano(Cancelado) +
                Formatos.FormatarNumerico(ValorBruto, 2) +
                Formatos.FormatarAlfanumerico(TomadorServico, 9) +
                Formatos.FormatarAlfanumerico(IssRetido, 1) +
                Formatos.FormatarAlfanumerico(Servico, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelCofins, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelPis, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelCsl1, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelCsl2, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2) +
                Formatos.FormatarNumerico(CofinsRetidoFonte, 2) +
                Formatos.FormatarNumerico(PisRetidoFonte, 2) +
                Formatos.FormatarNumerico(CslRetidoFonte, 2) +
                Formatos.FormatarNumerico(IrpjRetidoFonte, 2) +
                Formatos.FormatarNumerico(InssRetidoFonte, 2) +
                Formatos.FormatarNumerico(IrrfRetidoFonte, 2) +
                Formatos.FormatarAlfanumerico(Amidf, 10) +
                Formatos.FormatarAlfanumerico(Fatura, 1) +
                Formatos.FormatarAlfanumerico(Serie, 6) +
                Formatos.FormatarAlfanumerico(Observacao, 0) +
                Formatos.FormatarAlfanumerico(ChaveEletronica, 44) +
                Formatos.FormatarData(DataPrestacao) +
                Formatos.FormatarBoleano(ValorPagoSus) +
                Formatos.FormatarNumerico(ValorDescontos, 2) +
                Formatos.FormatarNumerico(ValorDeducoes, 2) +
                Formatos.FormatarNumerico(ValorTotal, 2) +
                Formatos.FormatarAlfanumerico(CodigoContabil, 15) +
                Formatos.FormatarAlfanumerico(PrestadorServicosObraConstrucaoCivil, 1) +
                Formatos.FormatarAlfanumerico(Cno, 1));
            return stringBuilder.ToString();
        }

        #endregion

        #region Metodos construtores

        /// <summary>
        /// Creates the copy that every Com* method returns. Collections and Fds are passed by
        /// reference, so the copy shares them with the instance it came from.
        /// </summary>
        protected Dss Build()
        {
            return new Dss(Estabelecimento,
                DataEmissao,
                FormularioContinuo,
                NumeroInicial,
                NumeroFinal,
                Cancelado,
                ValorBruto,
                _tomadorServico,
                _issRetido,
                Servico,
                ReceitaTributavelCofins,
                ReceitaTributavelPis,
                ReceitaTributavelCsl1,
                ReceitaTributavelCsl2,
                ReceitaTributavelIrpj1,
                ReceitaTributavelIrpj2,
                ReceitaTributavelIrpj3,
                ReceitaTributavelIrpj4,
                CofinsRetidoFonte,
                PisRetidoFonte,
                CslRetidoFonte,
                IrpjRetidoFonte,
                InssRetidoFonte,
                IrrfRetidoFonte,
                Amidf,
                Serie,
                Observacao,
                ChaveEletronica,
                DataPrestacao,
                ValorPagoSus,
                ValorDescontos,
                ValorDeducoes,
                ValorTotal,
                CodigoContabil,
                Fatura,
                Its,
                Bnf,
                Ovd,
                Fds,
                Pss,
                _modelo,
                _municipioEmpresa);
        }

        /// <summary>
        /// Entry point of the builder chain, for example
        /// Dss.Criar().ComModelo(m).ComMunicipioEmpresa(c).ComSerie(s).
        /// </summary>
        public static Dss Criar()
        {
            return new Dss();
        }

        /// <summary>
        /// Every Com* method follows this pattern: set one value on this instance, then return the
        /// copy made by Build(). The instance the call was made on keeps the new value too.
        /// </summary>
        public Dss ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Dss ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public Dss ComFormularioContinuo(bool formulariocontinuo)
        {
            FormularioContinuo = formulariocontinuo;
            return Build();
        }

        public Dss ComNumeroInicial(string numeroinicial)
        {
            NumeroInicial = numeroinicial;
            return Build();
        }

        /// <summary>
        /// Sets only the raw number. The value written to the line comes from the NumeroFinal
        /// getter.
        /// </summary>
        public Dss ComNumeroFinal(string numerofinal)
        {
            _numeroFinal = numerofinal;
            return Build();
        }

        /// <summary>
        /// Besides its own flag, this blanks TomadorServico and IssRetido in the output.
        /// </summary>
        public Dss ComCancelado(bool cancelado)
        {
            Cancelado = cancelado;
            return Build();
        }

        public Dss ComValorBruto(decimal valorbruto)
        {
            ValorBruto = valorbruto;
            return Build();
        }

        /// <summary>
        /// The int becomes text only when the line is produced, and only if the document is not
        /// cancelled.
        /// </summary>
        public Dss ComTomadorServico(int tomadorservico)
        {
            _tomadorServico = tomadorservico;
            return Build();
        }

        /// <summary>
        /// Mapped to "S" or "N" only on output, and left blank if the document is cancelled.
        /// </summary>
        public Dss ComIssRetido(bool issretido)
        {
            _issRetido = issretido;
            return Build();
        }

        public Dss ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Dss ComReceitaTributavelCofins(decimal receitatributavelcofins)
        {
            ReceitaTributavelCofins = receitatributavelcofins;
            return Build();
        }

        public Dss ComReceitaTributavelPis(decimal receitatributavelpis)
        {
            ReceitaTributavelPis = receitatributavelpis;
            return Build();
        }

        public Dss ComReceitaTributavelCsl1(decimal receitatributavelcsl1)
        {
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            return Build();
        }

        public Dss ComReceitaTributavelCsl2(decimal receitatributavelcsl2)
        {
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            return Build();
        }

        public Dss ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }

        public Dss ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }

        public Dss ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }

        public Dss ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }

        public Dss ComCofinsRetidoFonte(decimal cofinsretidofonte)
        {
            CofinsRetidoFonte = cofinsretidofonte;
            return Build();
        }

        public Dss ComPisRetidoFonte(decimal pisretidofonte)
        {
            PisRetidoFonte = pisretidofonte;
            return Build();
        }

        public Dss ComCslRetidoFonte(decimal cslretidofonte)
        {
            CslRetidoFonte = cslretidofonte;
            return Build();
        }

        public Dss ComIrpjRetidoFonte(decimal irpjretidofonte)
        {
            IrpjRetidoFonte = irpjretidofonte;
            return Build();
        }

        public Dss ComInssRetidoFonte(decimal inssretidofonte)
        {
            InssRetidoFonte = inssretidofonte;
            return Build();
        }

        public Dss ComIrrfRetidoFonte(decimal irrfretidofonte)
        {
            IrrfRetidoFonte = irrfretidofonte;
            return Build();
        }

        public Dss ComAmidf(string amidf)
        {
            Amidf = amidf;
            return Build();
        }

        /// <summary>
        /// The series is converted once, here, using _municipioEmpresa and _modelo as they are at
        /// this call. Call ComModelo and ComMunicipioEmpresa first, otherwise the helper receives
        /// null and 0, and setting them later does not redo the conversion.
        /// </summary>
        public Dss ComSerie(string serie)
        {
            Serie = HelperSerieSaidaServico.ObterSerie(serie, _municipioEmpresa, _modelo);
            return Build();
        }

        public Dss ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        /// <summary>
        /// Only whether this is null or empty matters to Especie and NumeroFinal. The key itself is
        /// written in a 44-wide field.
        /// </summary>
        public Dss ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Dss ComDataPrestacao(DateTime dataprestacao)
        {
            DataPrestacao = dataprestacao;
            return Build();
        }

        public Dss ComValorPagoSus(bool valorpagosus)
        {
            ValorPagoSus = valorpagosus;
            return Build();
        }

        public Dss ComValorDescontos(decimal valordescontos)
        {
            ValorDescontos = valordescontos;
            return Build();
        }

        public Dss ComValorDeducoes(decimal valordeducoes)
        {
            ValorDeducoes = valordeducoes;
            return Build();
        }

        public Dss ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Dss ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        /// <summary>
        /// Stores the description HelperEnum returns for the enum value, not its name or number,
        /// and writes it in a 1-wide field.
        /// </summary>
        public Dss ComFatura(TipoFatura tipoFatura)
        {
            Fatura = HelperEnum.RetornarDescricao(tipoFatura);
            return Build();
        }

        /// <summary>
        /// Stores the sequence as given, without enumerating it, and every later copy made by Build
        /// holds the same reference.
        /// </summary>
        public Dss ComIts(IEnumerable<Its> its)
        {
            Its = its;
            return Build();
        }

        public Dss ComBnf(IEnumerable<Bnf> bnf)
        {
            Bnf = bnf;
            return Build();
        }

        public Dss ComOvd(IEnumerable<Ovd> ovd)
        {
            Ovd = ovd;
            return Build();
        }

        /// <summary>
        /// The Fds object is kept by reference and is not rendered by this record's ObterLinha.
        /// </summary>
        public Dss ComFds(Fds fds)
        {
            Fds = fds;
            return Build();
        }

        public Dss ComPss(IEnumerable<Pss> pss)
        {
            Pss = pss;
            return Build();
        }

        /// <summary>
        /// Takes effect on Especie at once, but reaches Serie only if ComSerie is called after
        /// this.
        /// </summary>
        public Dss ComModelo(string modelo)
        {
            _modelo = modelo;
            return Build();
        }

        /// <summary>
        /// Feeds Especie, NumeroFinal and the Serie conversion, so it must be set before ComSerie
        /// for the series to use it.
        /// </summary>
        public Dss ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }

        #endregion
    }
}
