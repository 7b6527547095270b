/*
 * Checks the hint movie's file layout by round trip. Each test writes seeded random bytes to a
 * file in the temporary cache, encodes it to a ".bin" next to it, and decodes it back both from
 * the path and from the read bytes. EZEncrypt output is a fixed header followed by a payload as
 * long as the input, in which only a head block and a tail block differ from the plain bytes.
 * EZEncryptFull has a shorter header and changes every payload byte.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The hint movie's file format: what EZEncrypt.Encode writes, EZEncrypt.Decode reads back.</summary>
    public class HintMovieDecodeTest : EngineTest
    {
        /// <summary>
        /// Header is 259 bytes (255 + 4), so the payload starts at byte 259 of the ".bin".
        /// </summary>
        const int DictSize = 255, Header = DictSize + 4, Block = 128;

        /// <summary>
        /// The generator is seeded with the length, so a given length always yields the same bytes
        /// and a failure repeats.
        /// </summary>
        static byte[] Movie(int length)
        {
            var bytes = new byte[length];
            new System.Random(length).NextBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// Every call overwrites the same "hint.mp4" and ".bin". CreateDirectory comes first
        /// because WriteAllBytes does not create the folder.
        /// </summary>
        string Encode(byte[] plain)
        {
            var src = Path.Combine(Application.temporaryCachePath, "hint.mp4");
            Directory.CreateDirectory(Application.temporaryCachePath);
            File.WriteAllBytes(src, plain);
            EZEncrypt.Encode(src, src + ".bin");
            return src + ".bin";
        }

        [Fact]
        public void EncodedMovieDecodesToTheSameBytes()
        {
            var plain = Movie(50000);
            var bin = Encode(plain);

            // The path overload and the byte-array overload must agree.
            Assert.Equal(plain, EZEncrypt.Decode(bin));
            Assert.Equal(plain, EZEncrypt.Decode(File.ReadAllBytes(bin)));
        }

        // Below 128 bytes all is encrypted, below 256 the first 128, else the first and the last 128; the middle stays plain.
        [Theory]
        [InlineData(1, 1, 0)]
        [InlineData(100, 100, 0)]
        [InlineData(200, Block, 0)]
        [InlineData(256, Block, Block)]
        [InlineData(1000, Block, Block)]
        public void EncryptsTheHeadAndTailBlocksOnly(int length, int head, int tail)
        {
            var plain = Movie(length);
            // Dropping the header leaves the payload, so the encoder may add exactly Header bytes
            // and nothing else.
            var payload = File.ReadAllBytes(Encode(plain)).Skip(Header).ToArray();

            Assert.Equal(length, payload.Length);
            for (int i = 0; i < length; i++)
            {
                // For example, with length 1000 and both blocks 128, bytes 0–127 and 872–999 are
                // encrypted and 128–871 stay plain. With length 200 the tail is 0, so only bytes
                // 0–127 are encrypted.
                bool encrypted = i < head || i >= length - tail;
                if (encrypted) Assert.NotEqual(plain[i], payload[i]);
                else Assert.Equal(plain[i], payload[i]);
            }
            Assert.Equal(plain, EZEncrypt.Decode(Encode(plain)));
        }

        [Fact]
        public void FullFormatEncryptsEveryByteAndDecodesBack()
        {
            var plain = Movie(1000);
            var src = Path.Combine(Application.temporaryCachePath, "full.dat");
            Directory.CreateDirectory(Application.temporaryCachePath);
            File.WriteAllBytes(src, plain);
            EZEncryptFull.Encode(src, src + ".bin");

            // The full format's header is 132 bytes (128 + 4).
            var payload = File.ReadAllBytes(src + ".bin").Skip(128 + 4).ToArray();
            Assert.All(Enumerable.Range(0, plain.Length), i => Assert.NotEqual(plain[i], payload[i]));
            Assert.Equal(plain, EZEncryptFull.Decode(src + ".bin"));
            Assert.Equal(plain, EZEncryptFull.Decode(File.ReadAllBytes(src + ".bin")));
        }
    }
}
