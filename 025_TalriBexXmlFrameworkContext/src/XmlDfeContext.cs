/*
 * Reads the DF-e XML files under five folders and returns the NF-e, NFC-e and CF-e they hold, or
 * the access keys of those cancelled. Each public method passes one stored folder path to
 * LerDocumentos, which loads every .xml file below it, subfolders included. ObterNfes and
 * ObterCfes then deserialise the first matching element of each file with a shared static
 * serializer. ObterChavesCanceladas and ObterCfesCancelados instead scan the elements for keys.
 * The two flags are only stored and exposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;

namespace TalriBex.Xml.Framework.Context
{
    /// <summary>
    /// The DF-e XML files of a source, one folder per kind: purchase invoices received, NF-e of
    /// entry and of exit, NFC-e and CF-e. A folder holds the documents (authorised or not, as
    /// nfeProc or bare NFe) and their cancellations (NF-e cancellation events, cancelled
    /// protocols, CFeCanc); a folder left empty or missing gives nothing.
    /// </summary>
    public class XmlDfeContext
    {
        /// <summary>
        /// ObterNfes matches NFe only in this namespace, so a file whose NFe element has no
        /// namespace gives nothing.
        /// </summary>
        private const string NamespaceNfe = "http://www.portalfiscal.inf.br/nfe";
        /// <summary>
        /// Compared as exact text with the tpEvento child of each infEvento.
        /// </summary>
        private const string EventoCancelamento = "110111";
        /// <summary>
        /// Compared as exact text with the cStat child of each infProt.
        /// </summary>
        private const string ProtocoloCancelado = "101";

        /// <summary>
        /// Building an XmlSerializer is costly, so one per document type is kept and reused by
        /// every instance.
        /// </summary>
        private static readonly XmlSerializer SerializadorNfe = new XmlSerializer(typeof(NFe));
        private static readonly XmlSerializer SerializadorCfe = new XmlSerializer(typeof(CFe));

        private readonly string _caminhoNotasDeCompra;
        private readonly string _caminhoNfeEntrada;
        private readonly string _caminhoNfeSaida;
        private readonly string _caminhoNfce;
        private readonly string _caminhoCfe;

        /// <summary>
        /// A path may be null, empty or missing; LerDocumentos then yields no documents for it
        /// instead of throwing.
        /// </summary>
        public XmlDfeContext(string caminhoNotasDeCompra, string caminhoNfeEntrada, string caminhoNfeSaida, string caminhoNfce, string caminhoCfe,
            bool utilizarPrecoUltimaCompraNoPrecoDeCusto, bool utilizarCodigoDeBarrasComoIdentificador)
        {
            _caminhoNotasDeCompra = caminhoNotasDeCompra;
            _caminhoNfeEntrada = caminhoNfeEntrada;
            _caminhoNfeSaida = caminhoNfeSaida;
            _caminhoNfce = caminhoNfce;
            _caminhoCfe = caminhoCfe;
            UtilizarPrecoUltimaCompraNoPrecoDeCusto = utilizarPrecoUltimaCompraNoPrecoDeCusto;
            UtilizarCodigoDeBarrasComoIdentificador = utilizarCodigoDeBarrasComoIdentificador;
        }

        public bool UtilizarPrecoUltimaCompraNoPrecoDeCusto { get; }
        public bool UtilizarCodigoDeBarrasComoIdentificador { get; }

        public IEnumerable<NFe> ObterNotasDeCompra() => ObterNfes(_caminhoNotasDeCompra);

        /// <summary>
        /// Entry NF-e come before exit NF-e, with no removal of duplicates, so a note in both
        /// folders is returned twice.
        /// </summary>
        public IEnumerable<NFe> ObterNfes(bool entrada, bool saida)
            => (entrada ? ObterNfes(_caminhoNfeEntrada) : Enumerable.Empty<NFe>())
                .Concat(saida ? ObterNfes(_caminhoNfeSaida) : Enumerable.Empty<NFe>())
                .ToList();

        /// <summary>
        /// The access keys (44 digits) of the cancelled NF-e of entry and/or exit.
        /// </summary>
        public IEnumerable<string> ObterNfesCanceladas(bool entrada, bool saida)
            => (entrada ? ObterChavesCanceladas(_caminhoNfeEntrada) : Enumerable.Empty<string>())
                .Concat(saida ? ObterChavesCanceladas(_caminhoNfeSaida) : Enumerable.Empty<string>())
                .ToList();

        public IEnumerable<NFe> ObterNfces() => ObterNfes(_caminhoNfce);

        public IEnumerable<string> ObterNfcesCanceladas() => ObterChavesCanceladas(_caminhoNfce);

        /// <summary>
        /// Picks the first element named CFe in any namespace; a CFeCanc file holds none and is
        /// skipped.
        /// </summary>
        public IEnumerable<CFe> ObterCfes()
            => LerDocumentos(_caminhoCfe)
                .Select(documento => documento.Descendants().FirstOrDefault(e => e.Name.LocalName == "CFe"))
                .Where(cfe => cfe != null)
                .Select(cfe => (CFe) SerializadorCfe.Deserialize(cfe.CreateReader()))
                .ToList();

        /// <summary>
        /// The access keys (44 digits) of the CF-e that a CFeCanc file cancels.
        /// </summary>
        public IEnumerable<string> ObterCfesCancelados()
            => LerDocumentos(_caminhoCfe)
                .Where(documento => documento.Root?.Name.LocalName == "CFeCanc")
                .Select(documento => (string) documento.Descendants().FirstOrDefault(e => e.Name.LocalName == "infCFe")?.Attribute("chCanc"))
                .Where(chave => !string.IsNullOrEmpty(chave))
                .Select(chave => chave.StartsWith("CFe", StringComparison.OrdinalIgnoreCase) ? chave.Substring(3) : chave)
                .Distinct()
                .ToList();

        /// <summary>
        /// Files are read and deserialised at once; a malformed file stops the whole call with an
        /// exception.
        /// </summary>
        private static IEnumerable<NFe> ObterNfes(string caminho)
            => LerDocumentos(caminho)
                .Select(documento => documento.Descendants(XName.Get("NFe", NamespaceNfe)).FirstOrDefault())
                .Where(nfe => nfe != null)
                .Select(nfe => (NFe) SerializadorNfe.Deserialize(nfe.CreateReader()))
                .ToList();

        /// <summary>
        /// Keys of the cancellation events (type 110111) and of the protocols with status 101.
        /// </summary>
        private static IEnumerable<string> ObterChavesCanceladas(string caminho)
        {
            // One file may cancel the same key both by event and by protocol; the Distinct at the
            // end keeps it once.
            var chaves = new List<string>();

            foreach (var documento in LerDocumentos(caminho))
            {
                foreach (var evento in documento.Descendants().Where(e => e.Name.LocalName == "infEvento"))
                {
                    // Valor reads direct children by local name only, so the namespace of tpEvento
                    // and chNFe does not matter.
                    if (Valor(evento, "tpEvento") == EventoCancelamento)
                        chaves.Add(Valor(evento, "chNFe"));
                }

                foreach (var protocolo in documento.Descendants().Where(e => e.Name.LocalName == "infProt"))
                {
                    // A protocol with status 101 marks its chNFe as cancelled even where the file
                    // has no event.
                    if (Valor(protocolo, "cStat") == ProtocoloCancelado)
                        chaves.Add(Valor(protocolo, "chNFe"));
                }
            }

            // Keys are null when chNFe is missing; those and empty keys are dropped before
            // removing duplicates.
            return chaves.Where(chave => !string.IsNullOrEmpty(chave)).Distinct().ToList();
        }

        /// <summary>
        /// Null when the element has no direct child of that local name; with several, the first
        /// wins.
        /// </summary>
        private static string Valor(XElement elemento, string nome)
            => elemento.Elements().FirstOrDefault(e => e.Name.LocalName == nome)?.Value;

        /// <summary>
        /// All files are loaded into memory; the ordinal sort makes the order of results the same
        /// on each run.
        /// </summary>
        private static IEnumerable<XDocument> LerDocumentos(string caminho)
        {
            if (string.IsNullOrEmpty(caminho) || !Directory.Exists(caminho))
                return Enumerable.Empty<XDocument>();

            return Directory.GetFiles(caminho, "*.xml", SearchOption.AllDirectories)
                .OrderBy(arquivo => arquivo, StringComparer.Ordinal)
                .Select(XDocument.Load)
                .ToList();
        }
    }
}
