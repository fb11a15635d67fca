/*
 * Builds the contracting-party group of the road modal's ANTT data, serialized as xNome plus one
 * of CPF, CNPJ or idEstrangeiro. Each Com method sets a field on the current instance and returns
 * a fresh copy made by Build, so the chain carries every earlier value forward. ComIsEstrangeiro
 * must be called before ComDocumento, because the private flag it sets decides which document
 * property receives the value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    public class InfContratante
    {
        /// <summary>
        /// Private, so the XmlSerializer never writes it; it only steers ComDocumento and is
        /// carried into each copy by Build.
        /// </summary>
        private bool _isEstrangeiro;

        private InfContratante()
        {

        }

        private InfContratante(string nome, string cpf, string cnpj, string idEstrangeiro, bool isEstrangeiro)
        {
            _isEstrangeiro = isEstrangeiro;
            Cpf = cpf;
            Cnpj = cnpj;
            IdEstrangeiro = idEstrangeiro;
            Nome = nome;
        }
        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }
        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }
        [XmlElement(ElementName = "idEstrangeiro")]
        public string IdEstrangeiro { get; set; }

        protected InfContratante Build()
        {
            return new InfContratante(
                Nome,
                Cpf,
                Cnpj,
                IdEstrangeiro,
                _isEstrangeiro
                );
        }

        public static InfContratante Criar() => new InfContratante();

        public InfContratante ComIsEstrangeiro(bool isEstrangeiro) => new Func<InfContratante>(() =>
        {
            _isEstrangeiro = isEstrangeiro;
            return Build();
        })();

        public InfContratante ComNome(string nome) => new Func<InfContratante>(() =>
        {
            Nome = HelperString.LimparEspacos(nome);
            return Build();
        })();

        public InfContratante ComDocumento(string documento) => new Func<InfContratante>(() =>
        {
            if (_isEstrangeiro)
            {
                IdEstrangeiro = documento;
            }
            else
            {
                // A length of exactly 11 goes to Cpf and any other length, such as 14, goes to
                // Cnpj; a null document throws here, and a later call with a different length
                // leaves the field set by the earlier call in place.
                if (documento.Length == 11)
                {
                    Cpf = documento;
                }
                else
                {
                    Cnpj = documento;
                }
            }

            return Build();
        })();
    } //InfContratante
}
