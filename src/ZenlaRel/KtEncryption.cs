using System.Security.Cryptography;

namespace ZenlaRel
{
    /// <summary>
    /// The image cipher: AES-128 in counter mode, the key spread from the 32-bit user key. The AES
    /// instance is kept until Dispose.
    /// </summary>
    public static class KtEncryption
    {
        private static readonly object _Lock = new object();
        private static Aes _Aes;

        /// <summary>
        /// Encrypts (or decrypts) data in place from start on.
        /// </summary>
        public static void Apply(byte[] data, int start, uint key)
        {
            var aesKey = new byte[16];
            for (int i = 0; i < aesKey.Length; i++)
            {
                aesKey[i] = (byte)((key >> (8 * (i % 4))) + i * 0x3D);
            }
            lock (_Lock)
            {
                if (_Aes == null)
                {
                    _Aes = Aes.Create();
                    _Aes.Mode = CipherMode.ECB;
                    _Aes.Padding = PaddingMode.None;
                }
                using (var encryptor = _Aes.CreateEncryptor(aesKey, null))
                {
                    var counter = new byte[16];
                    var stream = new byte[16];
                    for (int pos = start; pos < data.Length; pos++)
                    {
                        int index = (pos - start) % 16;
                        if (index == 0)
                        {
                            System.BitConverter.GetBytes((pos - start) / 16).CopyTo(counter, 0);
                            encryptor.TransformBlock(counter, 0, 16, stream, 0);
                        }
                        data[pos] ^= stream[index];
                    }
                }
            }
        }

        public static void Dispose()
        {
            lock (_Lock)
            {
                _Aes?.Dispose();
                _Aes = null;
            }
        }
    }
}
