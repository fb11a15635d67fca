/*
 * Signs an EnvioFiscoBase with an X509 certificate as an enveloped XML digital signature over its
 * whole text, then passes the signature XML back to the same object. Any failure is rethrown as a
 * plain Exception that keeps only the original message.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    using System;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Xml;
    public class AssinaturaEnvioFisco
    {
        #region public

        public static void Assinar(EnvioFiscoBase objeto, X509Certificate2 certificado)
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = false;
                xmlDoc.LoadXml(objeto.ToText());

                //certificado
                var signedXml = new SignedXml(xmlDoc);
                // The certificate must carry a private key, which becomes the signing key.
                signedXml.SigningKey = certificado.PrivateKey;

                // An empty Uri references the whole document, and the enveloped transform leaves
                // the signature element itself out of the digest.
                var reference = new Reference {Uri = ""};

                var env = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(env);

                signedXml.AddReference(reference);

                //info
                var keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificado));

                signedXml.KeyInfo = keyInfo;
                signedXml.ComputeSignature();

                var xmlDigitalSignature = (XmlElement) signedXml.GetXml();

                // Only the signature element's outer XML is handed back, not the whole signed
                // document.
                objeto.SetarSignature(xmlDigitalSignature.OuterXml);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Não foi possível gerar a assinatura digital. Motivo: {0}",
                    ex.Message));
            }
        }

        #endregion
    }

}
