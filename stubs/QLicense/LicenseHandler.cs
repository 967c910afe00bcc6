// Stand-in for the QLicense library, which no registry serves. A licence is a base64 string of a
// UTF-8 XML document of the entity type, signed with an enveloped XML signature; it is accepted
// only when that signature checks against the public key of the certificate the caller gives.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace QLicense
{
    public enum LicenseStatus { UNDEFINED = 0, VALID = 1, INVALID = 2, CRACKED = 4 }

    /// <summary>Base of the licence entities that LicenseHandler reads.</summary>
    public abstract class LicenseEntity
    {
    }

    public static class LicenseHandler
    {
        /// <summary>
        /// UNDEFINED for an empty licence, INVALID for one that cannot be read or has no signature,
        /// CRACKED when the signature does not match the certificate, VALID otherwise.
        /// </summary>
        public static LicenseEntity ParseLicenseFromBASE64String(Type licenseObjType, string licenseString, byte[] certPubKeyData, out LicenseStatus licStatus, out string validationMsg)
        {
            licStatus = LicenseStatus.UNDEFINED;
            validationMsg = "No licence";
            if (string.IsNullOrWhiteSpace(licenseString))
                return null;
            try
            {
                var document = new XmlDocument { PreserveWhitespace = true };
                document.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(licenseString)));
                var signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (signatures.Count != 1)
                {
                    licStatus = LicenseStatus.INVALID;
                    validationMsg = "The licence is not signed";
                    return null;
                }
                var signedXml = new SignedXml(document);
                signedXml.LoadXml((XmlElement)signatures[0]);
                if (!signedXml.CheckSignature(new X509Certificate2(certPubKeyData).PublicKey.Key))
                {
                    licStatus = LicenseStatus.CRACKED;
                    validationMsg = "The licence signature does not match";
                    return null;
                }
                signatures[0].ParentNode.RemoveChild(signatures[0]);
                using (var reader = new StringReader(document.OuterXml))
                {
                    var entity = (LicenseEntity)new XmlSerializer(licenseObjType).Deserialize(reader);
                    licStatus = LicenseStatus.VALID;
                    validationMsg = "Licence ok";
                    return entity;
                }
            }
            catch (Exception ex)
            {
                licStatus = LicenseStatus.INVALID;
                validationMsg = ex.Message;
                return null;
            }
        }
    }
}
