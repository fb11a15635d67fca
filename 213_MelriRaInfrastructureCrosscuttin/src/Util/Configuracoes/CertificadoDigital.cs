/*
 * Wraps an X509 certificate taken from the current user's personal store and reports its validity.
 * Criar finds the certificate by thumbprint and rejects it when it has expired.
 * CriarIgnorandoVigencia only finds it. The instance exposes the days remaining, an expiry flag
 * and a message, plus Validar, which throws once NotAfter has passed. TestarCertificado attempts a
 * test XML signature. TesteCertificado is the small serializable document used in that test.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes
{
    public class CertificadoDigital
    {
        public CertificadoDigital(X509Certificate2 certificado)
        {
            Certificado = certificado;
            // The dates are copied once here, so the validity properties never go back to the
            // certificate.
            DataInicial = certificado.NotBefore;
            DataFinal = certificado.NotAfter;
        }

        public int DiasParaVencer
        {
            get
            {
                // .Days truncates toward zero. Ten hours left gives 0. Thirty hours past expiry
                // gives -1, but twenty hours past still gives 0.
                return DataFinal.Subtract(DateTime.Now).Days;
            }
        }

        public bool Vencido
        {
            get
            {
                // Because of the truncation above, this only becomes true once a full day has
                // passed since DataFinal.
                return DiasParaVencer < 0;
            }
        }

        public string MensagemValidade
        {
            get
            {
                // DiasParaVencer is negated for the expired wording, so -3 reads as "há 3 dia(s)".
                return Vencido ?
                    $"O certificado digital venceu no dia {HelperDate.FormatarData(DataFinal, Infrastructure.Crosscutting.Enum.FormatoData.Extenso)}, há {DiasParaVencer * -1} dia(s)" :
                    $"O certificado digital vence no dia {HelperDate.FormatarData(DataFinal, Infrastructure.Crosscutting.Enum.FormatoData.Extenso)}, em {DiasParaVencer} dia(s)";
            }
        }

        public static CertificadoDigital Criar(string tumbPrint)
        {
            return new CertificadoDigital(Validar(tumbPrint));
        }

        public static CertificadoDigital CriarIgnorandoVigencia(string tumbPrint)
        {
            return new CertificadoDigital(Localizar(tumbPrint));
        }

        private static X509Certificate2 Validar(string tumbPrint)
        {
            var certificado = Localizar(tumbPrint);
            // Uses the same truncated day count as DiasParaVencer, so a certificate less than a
            // day past NotAfter still has Days equal to 0.
            var tempoParaVencer = certificado.NotAfter.Subtract(DateTime.Now);

            // Passes the day count, the bounds 0 and int.MaxValue, and the expired message to
            // AssertionConcern.AssertArgumentRange.
            AssertionConcern.AssertArgumentRange(tempoParaVencer.Days, 0, int.MaxValue, $"Certificado vencido a {tempoParaVencer.Days * -1} dias.");

            return certificado;
        }

        private static X509Certificate2 Localizar(string tumbPrint)
        {
            // carrega a store de certificados do usuario "CurrentUser"
            X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
            //abre o acesso a store somente para leitura

            store.Open(OpenFlags.OpenExistingOnly);

            // Keeps only certificates with the DigitalSignature key usage. Passing false for
            // validOnly keeps certificates that fail chain validation.
            var certificados = store.Certificates.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false);

            // The thumbprint filter runs on the already key-usage-filtered set, so a certificate
            // matching the thumbprint but lacking DigitalSignature is not found.
            certificados = certificados.Find(X509FindType.FindByThumbprint, tumbPrint, false);
            // se nao encontrou nenhum certificado, lanca uma excessao
            AssertionConcern.AssertArgumentFalse(certificados.Count == 0, "Certificado digital não indicado.");
            // le o certificado
            var certificado = certificados[0];
            // valida o certificado
            AssertionConcern.AssertArgumentNotNull(certificado, "Não foi possível carregar o certificado digital.");
            //retorna o certificado para a aplicação
            return certificado;
        }

        public X509Certificate2 Certificado { get; }

        private DateTime DataInicial { get; }

        public DateTime DataFinal { get; }

        public void Validar()
        {
            // Compares against the exact NotAfter instant, unlike the day-truncated checks, and
            // does nothing when Certificado is null.
            if (Certificado != null && DateTime.Compare(DateTime.Now, DataFinal) > 0)
            {
                throw new Exception("Validade do certificado digital expirou. " + String.Format("({0:dd/MM/yyyy HH:mm} até {1:dd/MM/yyyy HH:mm}).", DataInicial, DataFinal));
            }
        }

        /// <summary>
        /// Runs the static lookup and expiry check only for their exceptions. The found certificate
        /// is discarded.
        /// </summary>
        public static void ValidarCertificado(string tumbPrint)
        {
            // Carrega o certificado a ser usado
            // verifica se o certificado é valido e retorna um X509Certificate2
            Validar(tumbPrint);
        }

        /// <summary>
        /// Signs a TesteCertificado document with the private key as a way to exercise the
        /// certificate. All exceptions are caught and discarded, so the method returns normally
        /// whether or not signing worked, and the signed test object is not handed back.
        /// </summary>
        public void TestarCertificado()
        {
            try
            {
                var xmlDoc = new XmlDocument { PreserveWhitespace = false };

                TesteCertificado test = new TesteCertificado();

                xmlDoc.LoadXml(test.ToText());

                var signedXml = new SignedXml(xmlDoc);
                signedXml.SigningKey = Certificado.PrivateKey;

                // An empty Uri references the whole document, so no Id attribute is needed here,
                // unlike in AssinaturaDigital.Assinar.
                var reference = new Reference { Uri = "" };

                var envelopedSignatureTransform = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(envelopedSignatureTransform);

                signedXml.AddReference(reference);

                var info = new KeyInfo();
                info.AddClause(new KeyInfoX509Data(Certificado));
                signedXml.KeyInfo = info;

                signedXml.ComputeSignature();

                var xmlDigitalSignature = signedXml.GetXml();

                test.SetarSignature(xmlDigitalSignature.OuterXml);
            }
            catch (Exception)
            {

            }

        }
    }

    /// <summary>
    /// Minimal document serialized by HelperXml for the certificate test. Teste is always filled,
    /// and Signature is set afterwards.
    /// </summary>
    [Serializable]
    [XmlRoot("TesteCertificado")]
    public class TesteCertificado
    {
        public TesteCertificado()
        {
            Teste = "Teste de certificado";
        }

        [XmlElement("Teste")]
        public string Teste { get; set; }

        /// <summary>
        /// Signature is serialized in the XML-DSig namespace, matching the namespace of the element
        /// that SignedXml emits.
        /// </summary>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        public string ToText()
        {
            return HelperXml.GerarArquivo<TesteCertificado>(this);
        }

        public void SetarSignature(string signatureXml)
        {
            // A null, empty or whitespace-only signature leaves Signature unchanged.
            if (string.IsNullOrWhiteSpace(signatureXml))
                return;

            Signature = (signature)HelperXml.StringXmlToObject(signatureXml, typeof(signature));
        }
    }
}
