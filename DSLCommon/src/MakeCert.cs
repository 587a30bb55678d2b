using System.Collections;
using System.Security.Cryptography;
using Mono.Security;
using Mono.Security.Cryptography;
using Mono.Security.X509;

namespace DSLCommon
{
    /// <summary>
    /// Arma el PFX (PKCS#12) de un certificado con su llave privada PKCS#8 cifrada (PBES2: PBKDF2 con
    /// HMAC-SHA1 o HMAC-SHA256, y 3DES o AES en CBC, como las llaves .key del SAT)
    /// </summary>
    public static class MakeCert
    {
        public static byte[] generatePFX(byte[] cer, byte[] key, string password)
        {
            var certificate = new X509Certificate(cer);
            RSA rsa = PKCS8.PrivateKeyInfo.DecodeRSA(new PKCS8.PrivateKeyInfo(DecryptKey(key, password)).PrivateKey);
            if (rsa.ToXmlString(false) != certificate.RSA.ToXmlString(false))
            {
                throw new CryptographicException("La llave privada no corresponde al certificado");
            }
            var attributes = new Hashtable { { PKCS9.localKeyId, new ArrayList { certificate.Hash } } };
            var pfx = new PKCS12 { Password = password };
            pfx.AddCertificate(certificate, attributes);
            pfx.AddPkcs8ShroudedKeyBag(rsa, attributes);
            return pfx.GetBytes();
        }

        // EncryptedPrivateKeyInfo: { { pbes2, { { pbkdf2, { salt, iteraciones [, largo] [, { prf }] } }, { cifrado, iv } } }, datos }
        private static byte[] DecryptKey(byte[] key, string password)
        {
            var info = new ASN1(key);
            ASN1 kdf = info[0][1][0][1];
            ASN1 scheme = info[0][1][1];
            string cipher = ASN1Convert.ToOid(scheme[0]);
            SymmetricAlgorithm algorithm = cipher == "1.2.840.113549.3.7" ? (SymmetricAlgorithm)TripleDES.Create() : Aes.Create();
            if (cipher.StartsWith("2.16.840.1.101.3.4.1."))
            {
                algorithm.KeySize = cipher.EndsWith(".2") ? 128 : cipher.EndsWith(".22") ? 192 : 256;
            }
            ASN1 prf = kdf[kdf.Count - 1];
            HashAlgorithmName hash = prf.Tag == 0x30 && ASN1Convert.ToOid(prf[0]) == "1.2.840.113549.2.9" ? HashAlgorithmName.SHA256 : HashAlgorithmName.SHA1;
            using (var derive = new Rfc2898DeriveBytes(password, kdf[0].Value, ASN1Convert.ToInt32(kdf[1]), hash))
            {
                algorithm.Key = derive.GetBytes(algorithm.KeySize / 8);
            }
            algorithm.IV = scheme[1].Value;
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
            {
                return decryptor.TransformFinalBlock(info[1].Value, 0, info[1].Value.Length);
            }
        }
    }
}
