/*
 * Derives a per-session TripleDES key from a caller-supplied random pad and a master key chosen by
 * id, then turns UTF-8 strings into hex ciphertext and back with it. beginSession must run before
 * the string encrypt and decrypt, because SessionKey starts null and only beginSession sets it.
 * Both directions share the static byte helpers, which use PKCS7 padding and a fixed eight-byte
 * zero IV.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace dradevex {
    public class SecureChannelClient {


        string[] mKeys = new string[] { "YOUR_MASTER_KEY_HEX" };

        static int RandomPadLength = 24;

        public static int MasterKeyId {
            get {
                return 0;
            }
        }




        byte[] SessionKey = null;

        /// <summary>
        /// Keeps the first 24 bytes of the pad encrypted under the master key as the session key.
        /// With PKCS7, a 16-byte pad encrypts to 24 bytes and a 24-byte pad to 32, so a pad shorter
        /// than 16 bytes leaves too few bytes for the copy.
        /// </summary>
        public void beginSession(int masterkeyid, byte[] randomPad) {


            var enc = encrypt(randomPad, ParameterHash.hex2byte(mKeys[masterkeyid]));

            SessionKey = new byte[RandomPadLength];
            Array.Copy(enc, 0, SessionKey, 0, SessionKey.Length);
        }

        /// <summary>
        /// Expects hex produced by encrypt(string) under the same session key.
        /// </summary>
        public string decrypt(string input) {
            var inputbytearray = ParameterHash.hex2byte(input);

            var bytearray = decrypt(inputbytearray, SessionKey);

            return Encoding.UTF8.GetString(bytearray);
        }


        public string encrypt(string input) {
            var bytearray = Encoding.UTF8.GetBytes(input);

            var encrypted = encrypt(bytearray, SessionKey);

            return ParameterHash.byte2hex(encrypted);
        }




        public static byte[] encrypt(byte[] input, byte[] key) {

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Padding = PaddingMode.PKCS7;
            tdes.Key = key;
            tdes.IV = new byte[8];
           
            var encryptor = tdes.CreateEncryptor();
            return encryptor.TransformFinalBlock(input, 0, input.Length);
        }
        public static byte[] decrypt(byte[] input, byte[] key) {

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Padding = PaddingMode.PKCS7;
            tdes.Key = key;
            tdes.IV = new byte[8];

            var decryptor = tdes.CreateDecryptor();

            return decryptor.TransformFinalBlock(input, 0, input.Length);
        }



        public override string ToString() {
            return "sessionkey=" + ParameterHash.byte2hex(SessionKey);
        }
    }
}
