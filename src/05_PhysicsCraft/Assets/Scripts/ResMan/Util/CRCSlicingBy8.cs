/*
 * Computes a running CRC-32 over byte arrays, eight bytes per loop step. One shared instance
 * builds the lookup tables once and holds the partial value between Calculate calls. A new
 * checksum must therefore start with Reset, and calls for different data must not interleave.
 */
namespace jp.co.zenvelia.resman.util
{
    /// <summary>
    /// CRC-32(IEEE 802.3, 多項式0xEDB88320)をSlicing-by-8で計算する。
    /// Reset()で初期化し、Calculate()を続けて呼ぶと続きから計算する
    /// </summary>
    public class CRCSlicingBy8
    {
        private const uint POLYNOMIAL = 0xEDB88320u;

        private static CRCSlicingBy8 instance;

        private readonly uint[,] table = new uint[8, 256];

        private uint crc;

        public static CRCSlicingBy8 Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CRCSlicingBy8();
                }
                return instance;
            }
        }

        private CRCSlicingBy8()
        {
            // Row 0 is the ordinary one-byte table: each index is pushed through eight bit steps.
            // For example, index 0 stays 0.
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? (c >> 1) ^ POLYNOMIAL : c >> 1;
                }
                table[0, i] = c;
            }
            // Row t gives the effect of a byte followed by t more bytes. It is derived by pushing
            // row t-1 through row 0 once more, which lets the main loop handle eight bytes with
            // eight lookups.
            for (int i = 0; i < 256; i++)
            {
                for (int t = 1; t < 8; t++)
                {
                    uint prev = table[t - 1, i];
                    table[t, i] = (prev >> 8) ^ table[0, prev & 0xFF];
                }
            }
            Reset();
        }

        /// <summary>
        /// 計算途中の値を初期化する
        /// </summary>
        public void Reset()
        {
            crc = 0xFFFFFFFFu;
        }

        /// <summary>
        /// _dataの_offsetから_length分を計算に加え、そこまでのCRC-32を返す。
        /// _offset, _lengthに負の値を渡すと、先頭から/末尾までとする
        /// </summary>
        public uint Calculate(byte[] _data, int _offset, int _length)
        {
            // A negative offset means the start of the array, and a negative length means the rest
            // after the offset. For example, 20 bytes with offset 4 and length -1 give 16 bytes.
            if (_offset < 0)
            {
                _offset = 0;
            }
            if (_length < 0)
            {
                _length = _data.Length - _offset;
            }

            uint c = crc;
            int i = _offset;
            int end = _offset + _length;

            // 8バイトずつ
            for (; i + 8 <= end; i += 8)
            {
                // Bytes are read little-endian, and only the first four are folded with the
                // running value. The earliest byte has seven bytes after it, so it uses row 7.
                // With 20 bytes, this loop takes two blocks and the tail loop takes 4 bytes.
                uint one = c ^ (uint)(_data[i] | _data[i + 1] << 8 | _data[i + 2] << 16 | _data[i + 3] << 24);
                uint two = (uint)(_data[i + 4] | _data[i + 5] << 8 | _data[i + 6] << 16 | _data[i + 7] << 24);
                c = table[7, one & 0xFF] ^ table[6, (one >> 8) & 0xFF] ^ table[5, (one >> 16) & 0xFF] ^ table[4, one >> 24]
                  ^ table[3, two & 0xFF] ^ table[2, (two >> 8) & 0xFF] ^ table[1, (two >> 16) & 0xFF] ^ table[0, two >> 24];
            }
            // 残り
            for (; i < end; i++)
            {
                c = (c >> 8) ^ table[0, (c ^ _data[i]) & 0xFF];
            }

            // The uninverted value is kept for the next call, and the caller gets the finished,
            // inverted checksum.
            crc = c;
            return ~c;
        }
    }
}
