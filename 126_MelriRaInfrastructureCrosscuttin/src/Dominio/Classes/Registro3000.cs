/*
 * Represents the record whose line begins with type code 3000. It holds header fields (client
 * registrations and state, accumulator, series and document numbers, service and issue dates, an
 * accounting value, tax-event codes, municipal and NFSe data) and eight sequences of child
 * records. An instance starts empty from Criar. Each Com method stores one value on the current
 * instance and returns a new instance that Build copies from all current values, so calls chain as
 * Registro3000.Criar().ComSerie(...).ComValorContabil(...). ObterLinha turns the header fields
 * into one string that begins with the formatted Tipo and ends with Formatos.Delimitador. The
 * fiscal document model is kept as text and converted to a numeric code only when it is read.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Both constructors are private, so outside code obtains instances only through Criar and the
    /// Com methods. The setters are protected, so from outside a field changes only through its Com
    /// method.
    /// </summary>
    public class Registro3000 : IRegistro
    {
        #region [ CAMPOS ]

        /// <summary>
        /// Raw model text for the fiscal document. It has no public getter and is exposed only as
        /// the derived CodigoModeloDocumentoFiscal. ComModeloDocumentoFiscal writes it and Build
        /// passes it on to each new instance.
        /// </summary>
        private string _modelo;

        #endregion [ CAMPOS ]

        #region [ CONSTRUTORES ]

        /// <summary>
        /// Starting state for Criar: every string and child sequence is null, the two long numbers
        /// and ValorContabil are 0, and both dates are DateTime.MinValue until a Com method sets
        /// them.
        /// </summary>
        private Registro3000()
        {
        }

        /// <summary>
        /// Full constructor, called only from Build. The sequences are passed as references, so the
        /// new instance shares the same child collections as the previous one; they are not copies.
        /// </summary>
        private Registro3000(
            string codigoespecie,
            string inscricaocliente,
            string siglaufcliente,
            string codigoacumulador,
            string serie,
            long numerodocumento,
            string segmento,
            long numerodocumentofinal,
            DateTime dataservico,
            DateTime dataemissao,
            decimal valorcontabil,
            string observacao,
            string codigoobservacao,
            string fatogeradorcrf,
            string fatogeradorirrf,
            string fatogeradorcosirf,
            string fatogeradorirrfp,
            string codigomunicipio,
            string modelodocumentofiscal,
            string codigofiscalprestacaoservico,
            string subserie,
            string inscricaoestadualcliente,
            string inscricaomunicipalcliente,
            string chaveacessonfse,
            string lancamentoscp,
            string tiposervicoefdreinf,
            IEnumerable<Registro3010> registro3010,
            IEnumerable<Registro3020> registro3020,
            IEnumerable<Registro3030> registro3030,
            IEnumerable<Registro3060> registro3060,
            IEnumerable<Registro3090> registro3090,
            IEnumerable<Registro3091> registro3091,
            IEnumerable<Registro3300> registro3300,
            IEnumerable<Registro3500> registro3500)
        {
            // Assignments follow the parameter order, and Build's argument list must match it
            // position by position. Most parameters are strings, so swapping two arguments would
            // still compile but would move values between fields.
            this.CodigoEspecie = codigoespecie;
            this.InscricaoCliente = inscricaocliente;
            this.SiglaUfCliente = siglaufcliente;
            this.CodigoAcumulador = codigoacumulador;
            this.Serie = serie;
            this.NumeroDocumento = numerodocumento;
            this.Segmento = segmento;
            this.NumeroDocumentoFinal = numerodocumentofinal;
            this.DataServico = dataservico;
            this.DataEmissao = dataemissao;
            this.ValorContabil = valorcontabil;
            this.Observacao = observacao;
            this.CodigoObservacao = codigoobservacao;
            this.FatoGeradorCrf = fatogeradorcrf;
            this.FatoGeradorIrrf = fatogeradorirrf;
            this.FatoGeradorCosirf = fatogeradorcosirf;
            this.FatoGeradorIrrfp = fatogeradorirrfp;
            this.CodigoMunicipio = codigomunicipio;
            // The model goes into the private field rather than a property, because the public
            // side offers only the numeric code derived from it.
            this._modelo = modelodocumentofiscal;
            this.CodigoFiscalPrestacaoServico = codigofiscalprestacaoservico;
            this.Subserie = subserie;
            this.InscricaoEstadualCliente = inscricaoestadualcliente;
            this.InscricaoMunicipalCliente = inscricaomunicipalcliente;
            this.ChaveAcessoNFSe = chaveacessonfse;
            this.LancamentoScp = lancamentoscp;
            this.TipoServicoEfdReinf = tiposervicoefdreinf;
            this.Registro3010 = registro3010;
            this.Registro3020 = registro3020;
            this.Registro3030 = registro3030;
            this.Registro3060 = registro3060;
            this.Registro3090 = registro3090;
            this.Registro3091 = registro3091;
            this.Registro3300 = registro3300;
            this.Registro3500 = registro3500;
        }

        #endregion [ CONSTRUTORES ]

        #region [ PROPRIEDADES ]

        /// <summary>
        /// Constant code written first by ObterLinha; it is what separates this record's line from
        /// the 3010, 3020 and 3030 lines.
        /// </summary>
        public string Tipo
        {
            get { return "3000"; }
        }

        public string CodigoEspecie { get; protected set; }

        public string InscricaoCliente { get; protected set; }

        public string SiglaUfCliente { get; protected set; }

        public string CodigoAcumulador { get; protected set; }

        public string Serie { get; protected set; }

        /// <summary>
        /// NumeroDocumento and NumeroDocumentoFinal are long. They go through FormatarNumerico with
        /// no argument, while ValorContabil passes 2.
        /// </summary>
        public long NumeroDocumento { get; protected set; }

        public string Segmento { get; protected set; }

        public long NumeroDocumentoFinal { get; protected set; }

        /// <summary>
        /// Both dates stay at DateTime.MinValue when their Com method is never called, and
        /// ObterLinha still formats them with the pattern dd/MM/yyyy.
        /// </summary>
        public DateTime DataServico { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        /// <summary>
        /// The only decimal in this record. It is written with FormatarNumerico(2).
        /// </summary>
        public decimal ValorContabil { get; protected set; }

        public string Observacao { get; protected set; }

        public string CodigoObservacao { get; protected set; }

        public string FatoGeradorCrf { get; protected set; }

        public string FatoGeradorIrrf { get; protected set; }

        public string FatoGeradorCosirf { get; protected set; }

        public string FatoGeradorIrrfp { get; protected set; }

        public string CodigoMunicipio { get; protected set; }

        /// <summary>
        /// Computed on every read by HelperModelo.ObterCodigo from the stored model text. Nothing
        /// is cached, so the value always reflects the latest ComModeloDocumentoFiscal call,
        /// including when ObterLinha reads it.
        /// </summary>
        public int CodigoModeloDocumentoFiscal
        {
            get
            {
                return HelperModelo.ObterCodigo(this._modelo);
            }
        }

        public string CodigoFiscalPrestacaoServico { get; protected set; }

        public string Subserie { get; protected set; }

        public string InscricaoEstadualCliente { get; protected set; }

        public string InscricaoMunicipalCliente { get; protected set; }

        public string ChaveAcessoNFSe { get; protected set; }

        public string LancamentoScp { get; protected set; }

        public string TipoServicoEfdReinf { get; protected set; }

        /// <summary>
        /// The child record sequences are carried through Build, but ObterLinha does not include
        /// them. Registro3010, Registro3020 and Registro3030 each produce their own line through
        /// their own ObterLinha.
        /// </summary>
        public IEnumerable<Registro3010> Registro3010 { get; protected set; }

        public IEnumerable<Registro3020> Registro3020 { get; protected set; }

        public IEnumerable<Registro3030> Registro3030 { get; protected set; }

        public IEnumerable<Registro3060> Registro3060 { get; protected set; }

        public IEnumerable<Registro3090> Registro3090 { get; protected set; }

        public IEnumerable<Registro3091> Registro3091 { get; protected set; }

        public IEnumerable<Registro3300> Registro3300 { get; protected set; }

        public IEnumerable<Registro3500> Registro3500 { get; protected set; }

        #endregion [ PROPRIEDADES ]

        #region [ MÉTODOS ]

        /// <summary>
        /// Starts a Com chain from the empty instance. Any field never set keeps its default and is
        /// still written by ObterLinha.
        /// </summary>
        public static Registro3000 Criar()
        {
            return new Registro3000();
        }

        /// <summary>
        /// Copies every current value, including _modelo and the child sequence references, into a
        /// new instance. It is protected, so callers reach it only through the Com methods.
        /// </summary>
        protected Registro3000 Build()
        {
            return new Registro3000(
                CodigoEspecie,
                InscricaoCliente,
                SiglaUfCliente,
                CodigoAcumulador,
                Serie,
                NumeroDocumento,
                Segmento,
                NumeroDocumentoFinal,
                DataServico,
                DataEmissao,
                ValorContabil,
                Observacao,
                CodigoObservacao,
                FatoGeradorCrf,
                FatoGeradorIrrf,
                FatoGeradorCosirf,
                FatoGeradorIrrfp,
                CodigoMunicipio,
                _modelo,
                CodigoFiscalPrestacaoServico,
                Subserie,
                InscricaoEstadualCliente,
                InscricaoMunicipalCliente,
                ChaveAcessoNFSe,
                LancamentoScp,
                TipoServicoEfdReinf,
                Registro3010,
                Registro3020,
                Registro3030,
                Registro3060,
                Registro3090,
                Registro3091,
                Registro3300,
                Registro3500
            );
        }

        /// <summary>
        /// Every Com method below follows the same pattern: assign the value to this instance, then
        /// return Build's new copy, so the receiver keeps the value too. Example: with var a =
        /// Registro3000.Criar(); var b = a.ComSerie("1"); both a.Serie and b.Serie are "1".
        /// However, a and b are separate objects, so a later a.ComSubserie("2") leaves b.Subserie
        /// null.
        /// </summary>
        public Registro3000 ComCodigoEspecie(string codigoespecie)
        {
            this.CodigoEspecie = codigoespecie;
            return Build();
        }

        public Registro3000 ComInscricaoCliente(string inscricaocliente)
        {
            this.InscricaoCliente = inscricaocliente;
            return Build();
        }

        public Registro3000 ComSiglaUfCliente(string siglaufcliente)
        {
            this.SiglaUfCliente = siglaufcliente;
            return Build();
        }

        public Registro3000 ComCodigoAcumulador(string codigoacumulador)
        {
            this.CodigoAcumulador = codigoacumulador;
            return Build();
        }

        public Registro3000 ComSerie(string serie)
        {
            this.Serie = serie;
            return Build();
        }

        /// <summary>
        /// A document number never set stays 0 and is still written in the line.
        /// </summary>
        public Registro3000 ComNumeroDocumento(long numerodocumento)
        {
            this.NumeroDocumento = numerodocumento;
            return Build();
        }

        public Registro3000 ComSegmento(string segmento)
        {
            this.Segmento = segmento;
            return Build();
        }

        public Registro3000 ComNumeroDocumentoFinal(long numerodocumentofinal)
        {
            this.NumeroDocumentoFinal = numerodocumentofinal;
            return Build();
        }

        public Registro3000 ComDataServico(DateTime dataservico)
        {
            this.DataServico = dataservico;
            return Build();
        }

        public Registro3000 ComDataEmissao(DateTime dataemissao)
        {
            this.DataEmissao = dataemissao;
            return Build();
        }

        public Registro3000 ComValorContabil(decimal valorcontabil)
        {
            this.ValorContabil = valorcontabil;
            return Build();
        }

        public Registro3000 ComObservacao(string observacao)
        {
            this.Observacao = observacao;
            return Build();
        }

        public Registro3000 ComCodigoObservacao(string codigoobservacao)
        {
            this.CodigoObservacao = codigoobservacao;
            return Build();
        }

        public Registro3000 ComFatoGeradorCrf(string fatogeradorcrf)
        {
            this.FatoGeradorCrf = fatogeradorcrf;
            return Build();
        }

        public Registro3000 ComFatoGeradorIrrf(string fatogeradorirrf)
        {
            this.FatoGeradorIrrf = fatogeradorirrf;
            return Build();
        }

        public Registro3000 ComFatoGeradorCosirf(string fatogeradorcosirf)
        {
            this.FatoGeradorCosirf = fatogeradorcosirf;
            return Build();
        }

        public Registro3000 ComFatoGeradorIrrfp(string fatogeradorirrfp)
        {
            this.FatoGeradorIrrfp = fatogeradorirrfp;
            return Build();
        }

        public Registro3000 ComCodigoMunicipio(string codigomunicipio)
        {
            this.CodigoMunicipio = codigomunicipio;
            return Build();
        }

        /// <summary>
        /// Only stores the model text. Conversion happens later, through HelperModelo.ObterCodigo,
        /// whenever CodigoModeloDocumentoFiscal is read (ObterLinha included), not in this call.
        /// </summary>
        public Registro3000 ComModeloDocumentoFiscal(string modelodocumentofiscal)
        {
            this._modelo = modelodocumentofiscal;
            return Build();
        }

        public Registro3000 ComCodigoFiscalPrestacaoServico(string codigofiscalprestacaoservico)
        {
            this.CodigoFiscalPrestacaoServico = codigofiscalprestacaoservico;
            return Build();
        }

        public Registro3000 ComSubserie(string subserie)
        {
            this.Subserie = subserie;
            return Build();
        }

        public Registro3000 ComInscricaoEstadualCliente(string inscricaoestadualcliente)
        {
            this.InscricaoEstadualCliente = inscricaoestadualcliente;
            return Build();
        }

        public Registro3000 ComInscricaoMunicipalCliente(string inscricaomunicipalcliente)
        {
            this.InscricaoMunicipalCliente = inscricaomunicipalcliente;
            return Build();
        }

        public Registro3000 ComChaveAcessoNFSe(string chaveacessonfse)
        {
            this.ChaveAcessoNFSe = chaveacessonfse;
            return Build();
        }

        public Registro3000 ComLancamentoScp(string lancamentoscp)
        {
            this.LancamentoScp = lancamentoscp;
            return Build();
        }

        public Registro3000 ComTipoServicoEfdReinf(string tiposervicoefdreinf)
        {
            this.TipoServicoEfdReinf = tiposervicoefdreinf;
            return Build();
        }

        /// <summary>
        /// The sequence is stored as given, with no enumeration or copy. A lazy LINQ query passed
        /// here runs only when something enumerates it, and it runs again on each enumeration.
        /// </summary>
        public Registro3000 ComRegistro3010(IEnumerable<Registro3010> registro3010)
        {
            this.Registro3010 = registro3010;
            return Build();
        }

        public Registro3000 ComRegistro3020(IEnumerable<Registro3020> registro3020)
        {
            this.Registro3020 = registro3020;
            return Build();
        }

        public Registro3000 ComRegistro3030(IEnumerable<Registro3030> registro3030)
        {
            this.Registro3030 = registro3030;
            return Build();
        }

        public Registro3000 ComRegistro3060(IEnumerable<Registro3060> registro3060)
        {
            this.Registro3060 = registro3060;
            return Build();
        }

        public Registro3000 ComRegistro3090(IEnumerable<Registro3090> registro3090)
        {
            this.Registro3090 = registro3090;
            return Build();
        }

        public Registro3000 ComRegistro3091(IEnumerable<Registro3091> registro3091)
        {
            this.Registro3091 = registro3091;
            return Build();
        }

        public Registro3000 ComRegistro3300(IEnumerable<Registro3300> registro3300)
        {
            this.Registro3300 = registro3300;
            return Build();
        }

        public Registro3000 ComRegistro3500(IEnumerable<Registro3500> registro3500)
        {
            this.Registro3500 = registro3500;
            return Build();
        }

        /// <summary>
        /// Builds the line by concatenating formatted values in a fixed order. Field positions come
        /// from this expression alone, not from the property or constructor order, so inserting or
        /// moving a term shifts every later field in the line.
        /// </summary>
        public string ObterLinha()
        {
            // The formatter follows the value's type. Strings go through FormatarAlfanumerico, and
            // the long numbers and the int model code go through FormatarNumerico with no
            // argument. The decimal value uses FormatarNumerico(2), and both dates use
            // FormatarData with dd/MM/yyyy. Formatos.Delimitador closes the line.
            return (
                this.Tipo.FormatarAlfanumerico() +
                this.CodigoEspecie.FormatarAlfanumerico() +
                this.InscricaoCliente.FormatarAlfanumerico() +
                this.SiglaUfCliente.FormatarAlfanumerico() +
                this.CodigoAcumulador.FormatarAlfanumerico() +
                this.Serie.FormatarAlfanumerico() +
                this.NumeroDocumento.FormatarNumerico() +
                this.Segmento.FormatarAlfanumerico() +
                this.NumeroDocumentoFinal.FormatarNumerico() +
                this.DataServico.FormatarData("dd/MM/yyyy") +
                this.DataEmissao.FormatarData("dd/MM/yyyy") +
                this.ValorContabil.FormatarNumerico(2) +
                this.Observacao.FormatarAlfanumerico() +
                this.CodigoMunicipio.FormatarAlfanumerico() +
                this.CodigoObservacao.FormatarAlfanumerico() +
                this.FatoGeradorCrf.FormatarAlfanumerico() +
                this.FatoGeradorIrrf.FormatarAlfanumerico() +
                this.FatoGeradorCosirf.FormatarAlfanumerico() +
                this.FatoGeradorIrrfp.FormatarAlfanumerico() +
                this.CodigoMunicipio.FormatarAlfanumerico() +
                this.CodigoModeloDocumentoFiscal.FormatarNumerico() +
                this.CodigoFiscalPrestacaoServico.FormatarAlfanumerico() +
                this.Subserie.FormatarAlfanumerico() +
                this.InscricaoEstadualCliente.FormatarAlfanumerico() +
                this.InscricaoMunicipalCliente.FormatarAlfanumerico() +
                this.ChaveAcessoNFSe.FormatarAlfanumerico() +
                this.LancamentoScp.FormatarAlfanumerico() +
                this.TipoServicoEfdReinf.FormatarAlfanumerico() +
                Formatos.Delimitador
            );
        }

        #endregion [ MÉTODOS ]
    }
}
