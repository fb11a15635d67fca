/*
 * Produces XML digital signatures and base64 RSA signatures from a CertificadoDigital. Assinar
 * serializes an object with HelperXml, signs the element whose Id matches the given id, and
 * returns only the resulting Signature element deserialized into signature. AssinarQR signs a
 * plain string.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    public class AssinaturaDigital
    {
        public static signature Assinar<T>(T objeto, string id, CertificadoDigital certificadoDigital)
        {
            try
            {
                // The check sits inside the try block, so a null id surfaces as the wrapped
                // message from the catch below.
                if (id == null)
                    throw new Exception("Id do evento não informado.");

                var xmlDoc = new XmlDocument { PreserveWhitespace = false };
                xmlDoc.LoadXml(HelperXml.GerarArquivo<T>(objeto));

                var signedXml = new SignedXml(xmlDoc) { SigningKey = certificadoDigital.Certificado.PrivateKey };

                // SignedXml resolves "#id" by looking for an element with an Id, id or ID
                // attribute equal to the id, so the serialized object must carry that attribute.
                var reference = new Reference { Uri = "#" + id };
                var envelopedSignatureTransform = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(envelopedSignatureTransform);

                // The enveloped transform is added first, to drop the Signature from the digest,
                // and C14N canonicalization follows.
                var children = new XmlDsigC14NTransform();
                reference.AddTransform(children);
                
                signedXml.AddReference(reference);

                var keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificadoDigital.Certificado));
                signedXml.KeyInfo = keyInfo;

                signedXml.ComputeSignature();

                // The signed document itself is discarded. Only the Signature element goes back to
                // the caller.
                return (signature)HelperXml.StringXmlToObject(signedXml.GetXml().OuterXml, typeof(signature));
            }
            catch (Exception e)
            {
                // Every failure is rethrown as a plain Exception carrying only the original
                // message. The original exception type and inner exception are not kept.
                throw new Exception(string.Format("Não foi possível gerar a assinatura digital. Motivo: {0}", e.Message));
            }
        }
        
        public static string AssinarQR(string dadosConcatenados, CertificadoDigital certificadoDigital)
        {
            byte[] dadosParaAssinar = Encoding.UTF8.GetBytes(dadosConcatenados);

            using (RSA rsa = certificadoDigital.Certificado.GetRSAPrivateKey())
            {
                // Uses SHA-1 with PKCS#1 v1.5 padding over the UTF-8 bytes. If the certificate has
                // no RSA private key, GetRSAPrivateKey returns null and this call throws.
                byte[] assinatura = rsa.SignData(dadosParaAssinar, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);

                return Convert.ToBase64String(assinatura);
            }
        }
    }
}
