/*
 * Validates an MDF-e object against its XSD and returns it as an XmlDocument. The constructor gets
 * the schema path from ValidadorEnderecadorMDFe and serializes the object to XML text once.
 * ValidarXml streams that text through a schema-validating reader and collects messages in _erro.
 * If any were collected, it throws one exception that holds all of them.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Validacoes
{
    public class ValidadorMDFe<T>
    {
        public const string NamespaceUri = "http://www.portalfiscal.inf.br/mdfe";

        private readonly string _schema;
        private readonly string _arquivoXml;
        /// <summary>
        /// Holds the accumulated validation messages; it is cleared before each read pass and
        /// appended to by reader_ValidationEventHandler.
        /// </summary>
        private string _erro;

        public ValidadorMDFe(T objetoValidacao)
        {
            _schema = new ValidadorEnderecadorMDFe<T>(objetoValidacao).ObterSchema();
            _arquivoXml = HelperXml.GerarArquivo(objetoValidacao);
        }

        public XmlDocument ValidarXml()
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();

            // With a handler attached, schema errors go to the handler instead of being thrown, so
            // reading continues and every error is collected.
            settings.ValidationEventHandler += reader_ValidationEventHandler;

            try
            {
                settings.Schemas.Add(NamespaceUri, _schema);
                settings.ValidationType = ValidationType.Schema;
                settings.IgnoreWhitespace = true;
                settings.IgnoreComments = true;
                settings.ValidationFlags = XmlSchemaValidationFlags.ProcessSchemaLocation;

                reader = XmlReader.Create(new StringReader(_arquivoXml), settings);
                _erro = string.Empty;

                try
                {
                    // The loop body is empty because reading to the end is what drives validation;
                    // malformed XML still throws and is caught below.
                    while (reader.Read())
                    {

                    }
                }
                catch (Exception ex)
                {
                    _erro = ex.Message;
                }
                reader.Close();
            }
            catch (Exception e)
            {
                // Reached for failures outside the read loop, such as a schema that cannot be
                // loaded; that message overwrites _erro.
                if (reader != null)
                {
                    reader.Close();
                }
                _erro = e.Message + "\r\n";
            }
            finally
            {
                settings.ValidationEventHandler -= reader_ValidationEventHandler;
            }

            if (!string.IsNullOrEmpty(_erro))
            {
                throw new Exception("Início da validação...\r\n\r\n" +
                                "Arquivo XML: " + reader?.Name + "\r\n" +
                                "Arquivo SCHEMA: " + _schema + "\r\n\r\n" +
                                _erro +
                                "\r\n...Final da validação");
            }

            // The text is parsed again into the returned document only after validation found no
            // errors.
            var arquivo = new XmlDocument();
            arquivo.LoadXml(_arquivoXml);

            return arquivo;
        }

        private void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Each message records position, for example "Linha: 3 Coluna: 7 Erro: ..." followed
            // by a line break.
            _erro += "Linha: " + e.Exception.LineNumber +
                     " Coluna: " + e.Exception.LinePosition +
                     " Erro: " + e.Exception.Message +
                     "\r\n";
        }
    }
}
