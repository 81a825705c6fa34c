/*
 * Turns license XML text into a License object, but only after checking its XML digital signature
 * against an RSA public key supplied at construction. BuildFromXml parses the text into a
 * whitespace-preserving XmlDocument and requires a root element named license. It then verifies
 * the signature and deserialises the document into License with XmlSerializer. GetLicenseFromXml
 * only repeats the empty-input check and delegates to BuildFromXml.
 */
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Licensing.Model;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Serialization;

namespace Evmeto.AutomationPortal.Api.Licensing
{
    public class LicenseLoader
    {
        /// <summary>
        /// RSA public key in the XML key format read by FromXmlString; it is parsed only when a
        /// signature is checked, so a malformed key fails on the first verification rather than
        /// here.
        /// </summary>
        private readonly string _publicKey;

        public LicenseLoader(string publicKey)
        {
            _publicKey = publicKey;
        }

        /// <summary>
        ///     Build a <see cref="License"/> object from an XML file
        ///     containin XML-serialised license information.
        /// </summary>
        public License BuildFromXml(string licenseXml)
        {
            if (string.IsNullOrEmpty(licenseXml))
            {
                throw new ArgumentException(nameof(licenseXml));
                // ReSharper disable once HeuristicUnreachableCode
            }

            var licenseDocument = CreateDocumentFromXml(licenseXml);
            // The path is evaluated from the document node, so it matches only a root element
            // named license; with any other root the method returns null before any signature
            // check.
            var node = licenseDocument.SelectSingleNode("license");

            if (node == null)
            {
                return null;
            }

            // A missing or non-matching signature both become a LicensingException, so callers
            // cannot tell the two cases apart.
            if (!IsValidDocument(licenseDocument))
            {
                throw new LicensingException(
                    "License has invalid signature. Contact support@portal-vendor.example for assistance.");
            }

            return LoadLicense(licenseDocument);
        }

        /// <summary>
        /// Gets the license from XML by reading information in the XML.
        /// </summary>
        public License GetLicenseFromXml(string licenseXml)
        {
            if (string.IsNullOrEmpty(licenseXml))
            {
                throw new ArgumentException(nameof(licenseXml));
                // ReSharper disable once HeuristicUnreachableCode
            }

            return BuildFromXml(licenseXml);
        }

        #region Private Methods

        /// <summary>
        ///     Load an XML document.
        /// </summary>
        /// <param name="licenseXml">The license XML.</param>
        private XmlDocument CreateDocumentFromXml(string licenseXml)
        {
            if (string.IsNullOrEmpty(licenseXml))
            {
                throw new ArgumentException(nameof(licenseXml));
                // ReSharper disable once HeuristicUnreachableCode
            }

            // Whitespace is preserved because the signature digest covers the signed text as
            // written; normalising it on load would make a correctly signed license fail
            // verification.
            var document = new XmlDocument { PreserveWhitespace = true };

            try
            {
                // Malformed XML raises XmlException from LoadXml, which passes to the caller
                // unwrapped, since only FileNotFoundException is converted here.
                document.LoadXml(licenseXml);
            }
            catch (FileNotFoundException ex)
            {
                throw new LicensingException(
                    "License was not found. Contact support@portal-vendor.example for assistance.",
                    ex);
            }

            return document;
        }

        /// <summary>
        ///     Check if a document contains a digital
        ///    signature.
        /// </summary>
        private bool IsValidDocument(XmlDocument doc)
        {
            if (doc == null)
            {
                throw new ArgumentException(nameof(doc));
                // ReSharper disable once HeuristicUnreachableCode
            }

            var rsaKey = new RSACryptoServiceProvider();
            rsaKey.FromXmlString(_publicKey);

            // The sig prefix is only a local alias for the XML-DSig namespace used in the XPath
            // below, so the prefix used inside the document does not matter.
            var nameSpaceManager = new XmlNamespaceManager(doc.NameTable);
            nameSpaceManager.AddNamespace("sig", "http://www.w3.org/2000/09/xmldsig#");

            var signedXml = new SignedXml(doc);

            // The double slash searches the whole document and takes the first Signature element
            // found; having none is reported as invalid rather than thrown.
            var nodeList = (XmlElement)doc.SelectSingleNode("//sig:Signature", nameSpaceManager);
            if (nodeList == null)
            {
                return false;
            }

            signedXml.LoadXml(nodeList);
            // CheckSignature checks both the reference digests and the signature value against the
            // loaded key, so any edit to the signed content returns false.
            return signedXml.CheckSignature(rsaKey);
        }

        /// <summary>
        ///     Load license data from an XmlDocument.
        /// </summary>
        private License LoadLicense(XmlDocument doc)
        {
            if (doc == null)
            {
                throw new ArgumentException(nameof(doc));
                // ReSharper disable once HeuristicUnreachableCode
            }

            using StringWriter stringWriter = new StringWriter();
            // The document is written out to a string so that XmlSerializer can read it back;
            // disposing the inner writer flushes its output before stringWriter is read.
            using (var xmlTextWriter = new XmlTextWriter(stringWriter))
            {
                doc.WriteTo(xmlTextWriter);
            }

            using var stringReader = new StringReader(stringWriter.ToString());
            var serializer = new XmlSerializer(typeof(License));
            // If the XML does not fit the shape of License, Deserialize throws
            // InvalidOperationException.
            return (License)serializer.Deserialize(stringReader);
        }

        #endregion
    }
}
