/*
 * Validates an object's serialized XML against an XSD bound to the NF-e namespace and returns the
 * XML as an XmlDocument. The constructor gets the schema location from ValidadorEnderecador and
 * serializes the object once through HelperXml. ValidarXml then streams that XML through a
 * schema-validating reader. The reader's event handler appends each problem to the _erro field,
 * which both methods share. If any message was recorded, ValidarXml throws one exception carrying
 * all of them.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Validacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Validacoes
{
    public class Validador<T>
    {
        public const string NamespaceUri = "http://www.portalfiscal.inf.br/nfe";

        public Validador(T objetoValidacao)
        {
            _schema = new ValidadorEnderecador<T>(objetoValidacao).ObterSchema();
            _arquivoXml = HelperXml.GerarArquivo(objetoValidacao);
        }

        private readonly string _schema;
        private readonly string _arquivoXml;

        /// <summary>
        /// Collects messages from reader_ValidationEventHandler. It is reset to empty just before
        /// reading so that the handler appends to a clean value.
        /// </summary>
        private string _erro;

        public XmlDocument ValidarXml()
        {
            XmlReader validador = null;
            var configuracao = new XmlReaderSettings();
            configuracao.ValidationEventHandler += reader_ValidationEventHandler;
            try
            {
                configuracao.Schemas.Add(NamespaceUri, _schema);
                configuracao.ValidationType = ValidationType.Schema;
                configuracao.IgnoreWhitespace = true;
                configuracao.IgnoreComments = true;
                configuracao.ValidationFlags = XmlSchemaValidationFlags.ProcessSchemaLocation;

                validador = XmlReader.Create(new StringReader(_arquivoXml), configuracao);
                _erro = string.Empty;
                // Reading to the end is what drives validation. Schema errors raise the handler
                // instead of throwing, while malformed XML throws and its message replaces
                // whatever the handler had collected.
                try
                {
                    while (validador.Read());
                }
                catch (Exception excecao)
                {
                    _erro = excecao.Message;
                }

                validador.Close();
            }
            catch (Exception excecao)
            {
                validador?.Close();

                // Failures outside the read loop, such as a schema that cannot be added, are
                // caught here and replace _erro with their message.
                _erro = excecao.Message + "\r\n";
            }
            finally
            {
                configuracao.ValidationEventHandler -= reader_ValidationEventHandler;
            }

            if (!string.IsNullOrEmpty(_erro))
            {
                throw new Exception("Início da validação..." + "\r\n" + "\r\n" + "Arquivo XML: " + validador?.Name + "\r\n" + "Arquivo SCHEMA: " + _schema + "\r\n" + "\r\n" + HelperString.CopiarTexto(_erro, Sentido.Esquerda, 20000) + "\r\n" + "...Final da validação");
            }

            // Runs only when no message was recorded. The document is parsed again from the
            // original string, not taken from the validating reader.
            var xml = new XmlDocument();
            xml.LoadXml(_arquivoXml);
            return xml;
        }

        private void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Each event adds one line, for example "Linha: 3 Coluna: 7 Erro: " followed by the
            // message and CRLF.
            _erro = _erro + "Linha: " + e.Exception.LineNumber + " Coluna: " + e.Exception.LinePosition + " Erro: " + e.Exception.Message + "\r\n";
        }
    }
}
