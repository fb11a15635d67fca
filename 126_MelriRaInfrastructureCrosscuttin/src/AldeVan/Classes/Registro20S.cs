/*
 * Models an accounting-export record of type "20" and renders it as one fixed-layout text line.
 * Instances are filled through Com* methods. Each one stores its value on the current object,
 * sometimes after converting it through a helper, and then calls Build. Build passes every field
 * of this class, plus every child record held by the Registro20 base, into the private constructor
 * and returns the new instance. Raw flags and codes stay in private fields and are turned into
 * output codes only when read, so the copy made by Build never converts them twice. ObterLinha
 * reads the properties in a fixed order and concatenates the formatted pieces.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// The generic base takes this class as its type argument, so the Build override returns
    /// Registro20S and the fluent calls keep the concrete type.
    /// </summary>
    public class Registro20S : Registro20<Registro20S>, IRegistro20
    {
        #region PrivateFields

        /// <summary>
        /// Raw flag that is exposed only as "S" or "N" through DocumentoEletronico.
        /// </summary>
        private bool _documentoEletronico;
        /// <summary>
        /// Passed to HelperSituacao whenever Situacao is read, so changing it changes the reported
        /// situation code without touching _situacao.
        /// </summary>
        private bool _documentoComplementar;
        /// <summary>
        /// Raw situation code as given to ComSituacao. Situacao returns the translated code, and
        /// Build copies this raw value so the translation is applied only once, on read.
        /// </summary>
        private int _situacao;

        #endregion

        #region PrivateConstructors

        /// <summary>
        /// Public starting point for a record. Every field keeps its default (null strings, zero
        /// numbers, DateTime.MinValue) until a Com* method sets it.
        /// </summary>
        public Registro20S() { }

        /// <summary>
        /// Used only by Build. It hands the child records to the base constructor and assigns the
        /// already-converted values directly, without calling the helpers again.
        /// </summary>
        private Registro20S(IEnumerable<Registro20C> registros20c, IRegistro registro21,
            IEnumerable<Registro21C> registros21c, Registro22 registro22, IRegistro registro23, Registro24 registro24,
            Registro25 registro25, Registro26 registro26, Registro27 registro27, IEnumerable<Registro28> registros28,
            Registro30 registro30, Registro31 registro31, IEnumerable<Registro32> registros32, Registro34 registro34,
            Registro35 registro35, IRegistro registro36, Registro37 registro37, IEnumerable<Registro38> registros38,
            IEnumerable<Registro41> registros41,  IEnumerable<Registro42> registros42,
            IEnumerable<Registro44> registros44, Registro45 registro45, IEnumerable<Registro46> registros46,
            IRegistro47 registro47, IEnumerable<Registro50> registros50, IEnumerable<Registro58> registros58,
            IEnumerable<Registro59> registros59, int diasaida, string especie, string serie, string subserie,
            long numerodocumento, string numerosequencia, string ufdestino, string codigofiscaloperacoes,
            string historicoidentificador, string codigoibgemunicipioorigem, string observacoes, string modelo,
            int modalidadefrete, int situacao, int agruparlancamentos, bool documentoeletronico,
            string chaveeletronica, DateTime datasaida, string complementoobservacao, int tipofatura, string csticms,
            bool documentoComplementar, Registro60 registro60) : base  (registros20c, registro21, registros21c, registro22, registro23, registro24, registro25,
				registro26, registro27, registros28, registro30, registro31,
				registros32, registro34, registro35, registro36, registro37,
				registros38, registros41, registros42,
				registros44, registro45, registros46, registro47,
				registros50, registros58, registros59, registro60)
        {
            DiaSaida = diasaida;
            Especie = especie;
            Serie = serie;
            Subserie = subserie;
            NumeroDocumento = numerodocumento;
            NumeroSequencia = numerosequencia;
            UfDestino = ufdestino;
            CodigoFiscalOperacoes = codigofiscaloperacoes;
            HistoricoIdentificador = historicoidentificador;
            CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem;
            Observacoes = observacoes;
            Modelo = modelo;
            ModalidadeFrete = modalidadefrete;
            // The raw codes go into backing fields rather than properties because Situacao and
            // DocumentoEletronico are read-only values derived from them.
            _situacao = situacao;
            AgruparLancamentos = agruparlancamentos;
            _documentoEletronico = documentoeletronico;
            _documentoComplementar = documentoComplementar;
            ChaveEletronica = chaveeletronica;
            DataSaida = datasaida;
            ComplementoObservacao = complementoobservacao;
            TipoFatura = tipofatura;
            CstIcms = csticms;
        }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Record type tag, written first by ObterLinha.
        /// </summary>
        public string Tipo
        {
			get
			{
				return "20";
			}
        }

        public int DiaSaida { get; protected set; }

        public string Especie { get; protected set; }

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        public long NumeroDocumento { get; protected set; }

        public string NumeroSequencia { get; protected set; }

        public string UfDestino { get; protected set; }

        public string CodigoFiscalOperacoes { get; protected set; }

        public string HistoricoIdentificador { get; protected set; }

        public string CodigoIbgeMunicipioOrigem { get; protected set; }

        public string Observacoes { get; protected set; }

        public string Modelo { get; protected set; }

        public int ModalidadeFrete { get; protected set; }

        /// <summary>
        /// Fixed output values: this record always writes 0 here and in SubCodigoFiscal, and
        /// FreteSubContratado is always "N".
        /// </summary>
        public int SaidaParaEmpresaExportadora { get { return 0; } }

        /// <summary>
        /// Translated on each read by passing the raw _situacao together with false and the
        /// complementary flag. The emitted digit therefore reflects both ComSituacao and
        /// ComDocumentoComplementar, whichever was called first.
        /// </summary>
        public int Situacao { get { return HelperSituacao.ObterCodigo(_situacao, false, _documentoComplementar); } }

        public int SubCodigoFiscal { get { return 0; } }

        public int AgruparLancamentos { get; protected set; }

        /// <summary>
        /// Maps the flag to a one-letter field; for example, ComDocumentoEletronico(true) yields
        /// "S".
        /// </summary>
        public string DocumentoEletronico { get { return _documentoEletronico ? "S" : "N"; } }

        public string ChaveEletronica { get; protected set; }

        public DateTime DataSaida { get; protected set; }

        public string ComplementoObservacao { get; protected set; }

        public string DocumentoCancelados { get; protected set; }

        public int TipoFatura { get; protected set; }

        public string FreteSubContratado { get { return "N"; } }

        public string CstIcms { get; protected set; }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Copies every base child record and every value of this class into a fresh instance. A
        /// field added to this class must be added both here and to the private constructor, or it
        /// is lost at the next Com* call.
        /// </summary>
        protected override Registro20S Build()
        {
            return new Registro20S(Registros20C, Registro21, Registros21C, Registro22, Registro23, Registro24,
                Registro25, Registro26, Registro27, Registros28, Registro30,
                Registro31, Registros32, Registro34, Registro35, Registro36,
                Registro37, Registros38, Registros41, 
                Registros42, Registros44, Registro45, Registros46,
                Registro47, Registros50, Registros58, Registros59,
                DiaSaida, Especie, Serie, Subserie, NumeroDocumento, NumeroSequencia,
                UfDestino, CodigoFiscalOperacoes, HistoricoIdentificador, CodigoIbgeMunicipioOrigem,
                Observacoes, Modelo, ModalidadeFrete, _situacao, AgruparLancamentos, _documentoEletronico,
                ChaveEletronica, DataSaida, ComplementoObservacao, TipoFatura, CstIcms, _documentoComplementar, Registro60);
        }

        /// <summary>
        /// Each Com* method assigns to the current instance and returns the copy from Build, so the
        /// receiver and the returned object both hold the new value, and chaining continues on the
        /// returned object.
        /// </summary>
        public Registro20S ComDiaSaida(int diasaida)
        {
            DiaSaida = diasaida;
            return Build();
        }

        public Registro20S ComEspecie(string especie)
        {
            Especie = especie;
            return Build();
        }

        public Registro20S ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Registro20S ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        public Registro20S ComNumeroDocumento(long numerodocumento)
        {
            NumeroDocumento = numerodocumento;
            return Build();
        }

        public Registro20S ComNumeroSequencia(string numerosequencia)
        {
            NumeroSequencia = numerosequencia;
            return Build();
        }

        public Registro20S ComUfDestino(string ufdestino)
        {
            UfDestino = ufdestino;
            return Build();
        }

        public Registro20S ComCodigoFiscalOperacoes(string codigofiscaloperacoes)
        {
            CodigoFiscalOperacoes = codigofiscaloperacoes;
            return Build();
        }

        public Registro20S ComHistoricoIdentificador(string historicoidentificador)
        {
            HistoricoIdentificador = historicoidentificador;
            return Build();
		}

        /// <summary>
        /// Takes the code as an int and stores its decimal text; for example, 1234567 becomes
        /// "1234567", which ObterLinha then fits into a 25-character field.
        /// </summary>
        public Registro20S ComCodigoIbgeMunicipioOrigem(int codigoibgemunicipioorigem)
        {
            CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem.ToString();
            return Build();
        }

        /// <summary>
        /// Line breaks are removed before storing so the text cannot split the single line produced
        /// by ObterLinha.
        /// </summary>
        public Registro20S ComObservacoes(string observacoes)
        {
            Observacoes = HelperString.RemoverQuebraDeLinha(observacoes);
            return Build();
        }

        /// <summary>
        /// Stores the code returned by HelperModeloDocumento, not the argument itself; ObterLinha
        /// writes it in a one-character field.
        /// </summary>
        public Registro20S ComModelo(string modelo)
        {
            Modelo = HelperModeloDocumento.ObterCodigoTabelaA(modelo);
            return Build();
        }

        /// <summary>
        /// Converts the enum into the numeric code that is written as a one-digit field.
        /// </summary>
        public Registro20S ComModalidadeFrete(
            MelriRa.Infrastructure.Crosscutting.Enum.ModalidadeFrete modalidadefrete)
        {
            ModalidadeFrete = HelperModalidadeFrete.ObterCodigo(modalidadefrete);
			return Build();
        }

        /// <summary>
        /// Stores the raw code; the translation happens in the Situacao getter.
        /// </summary>
        public Registro20S ComSituacao(int situacao)
        {
            _situacao = situacao;
            return Build();
        }

        public Registro20S ComAgruparLancamentos(int agruparlancamentos)
        {
            AgruparLancamentos = agruparlancamentos;
			return Build();
        }

        public Registro20S ComDocumentoEletronico(bool documentoeletronico)
        {
            _documentoEletronico = documentoeletronico;
            return Build();
        }

        /// <summary>
        /// Changes the code returned by Situacao rather than writing a separate output field.
        /// </summary>
        public Registro20S ComDocumentoComplementar(bool documentocomplementar)
        {
            _documentoComplementar = documentocomplementar;
            return Build();
        }

        public Registro20S ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Registro20S ComDataSaida(DateTime datasaida)
        {
            DataSaida = datasaida;
            return Build();
        }

        /// <summary>
        /// Line breaks are stripped here for the same reason as in ComObservacoes.
        /// </summary>
        public Registro20S ComComplementoObservacao(string complementoobservacao)
        {
            ComplementoObservacao = HelperString.RemoverQuebraDeLinha(complementoobservacao);
            return Build();
        }

        public Registro20S ComTipoFatura(int tipofatura)
        {
            TipoFatura = tipofatura;
            return Build();
        }

        public Registro20S ComCstIcms(string csticms)
        {
            CstIcms = csticms;
            return Build();
        }

		/// <summary>
		/// Builds the line by concatenating, in a fixed order, each property formatted through
		/// Formatos with the width given as its numeric argument. DiaSaida takes 2 and
		/// NumeroDocumento takes 9, both with '0' as the fill character.
		/// </summary>
		public string ObterLinha()
		{
			// Serie and Subserie share one 5-character field; for example, "1" and "A" give "1A".
			// Observacoes is written as two slices from HelperString.CopiarTexto, starting at 0
			// and 25 with 24 and 76 as size arguments, in separate positions. Empty-string
			// arguments emit blank fillers of the given width.
			return string.Empty +
				Tipo +
				Formatos.FormatarNumerico(DiaSaida, 2, false, '0') +
				Formatos.FormatarAlfanumerico(Especie, 5, true, ' ') +
				Formatos.FormatarAlfanumerico(string.Format("{0}{1}", Serie, Subserie), 5, true, ' ') +
				Formatos.FormatarAlfanumerico("", 6, true, ' ') +
				Formatos.FormatarAlfanumerico(NumeroSequencia, 6, true, ' ') + 
				Formatos.FormatarAlfanumerico(UfDestino, 2, true, ' ') +
				Formatos.FormatarAlfanumerico(CodigoFiscalOperacoes, 4, true, ' ') +
				Formatos.FormatarAlfanumerico(HistoricoIdentificador, 4, false, '0') +
				Formatos.FormatarAlfanumerico(CodigoIbgeMunicipioOrigem, 25, true, ' ') +
				Formatos.FormatarAlfanumerico(HelperString.CopiarTexto(Observacoes, 0, 24, true), 24, true, ' ') +
				Formatos.FormatarAlfanumerico(Modelo, 1, true, ' ') +
				Formatos.FormatarNumerico(ModalidadeFrete, 1, true, ' ') +
				Formatos.FormatarNumerico(SaidaParaEmpresaExportadora, 1, true, ' ') +
				Formatos.FormatarNumerico(Situacao, 1, true, ' ') +
				Formatos.FormatarNumerico(SubCodigoFiscal, 2, true, ' ') +
				Formatos.FormatarNumerico(AgruparLancamentos, 1, true, ' ') +
				Formatos.FormatarAlfanumerico(DocumentoEletronico, 1, true, ' ') +
				Formatos.FormatarAlfanumerico(ChaveEletronica, 44, true, ' ') +
				Formatos.FormatarDataDDMMAAAA(DataSaida) +
				Formatos.FormatarAlfanumerico(HelperString.CopiarTexto(Observacoes, 25, 76, true), 76, true, ' ') +
				Formatos.FormatarAlfanumerico(DocumentoCancelados, 20, true, ' ') +
				Formatos.FormatarNumerico(TipoFatura, 1, true, ' ') +
				Formatos.FormatarNumerico(NumeroDocumento, 9, false, '0') +
				Formatos.FormatarAlfanumerico(FreteSubContratado, 1, true, ' ') +
				Formatos.FormatarAlfanumerico(CstIcms, 3, false, ' ') +
				Formatos.FormatarAlfanumerico("", 1, true, ' ');
		}
        #endregion
    }
}
