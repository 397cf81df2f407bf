// Stand-in for the LZMA SDK's range coder: a binary arithmetic coder over 32-bit ranges whose bit
// models are 11-bit probabilities of a 0 that move 1/32 of the way towards each coded bit. The
// decoder and its bit model are what 003_Msdk's BitTreeDecoder calls.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    public class Encoder
    {
        public const uint kTopValue = 1u << 24;

        Stream m_stream;
        public ulong Low;
        public uint Range;
        uint m_cacheSize;
        byte m_cache;

        /// <summary>
        /// The LZMA SDK's encoder takes its stream in SetStream and resets in a separate Init();
        /// this stub does both in one call.
        /// </summary>
        public void Init(Stream stream)
        {
            m_stream = stream;
            Low = 0;
            Range = 0xFFFFFFFF;
            m_cacheSize = 1;
            m_cache = 0;
        }

        /// <summary>Writes out the top byte of Low; a carry into bit 32 reaches the bytes held back.</summary>
        public void ShiftLow()
        {
            if ((uint)Low < 0xFF000000u || (uint)(Low >> 32) == 1)
            {
                byte temp = m_cache;
                do
                {
                    m_stream.WriteByte((byte)(temp + (Low >> 32)));
                    temp = 0xFF;
                }
                while (--m_cacheSize != 0);
                m_cache = (byte)((uint)Low >> 24);
            }
            m_cacheSize++;
            Low = (uint)Low << 8;
        }

        public void FlushData()
        {
            for (int i = 0; i < 5; i++)
                ShiftLow();
        }

        public void EncodeDirectBits(uint value, int numTotalBits)
        {
            for (int i = numTotalBits - 1; i >= 0; i--)
            {
                Range >>= 1;
                if (((value >> i) & 1) == 1)
                    Low += Range;
                if (Range < kTopValue)
                {
                    Range <<= 8;
                    ShiftLow();
                }
            }
        }
    }

    public class Decoder
    {
        public const uint kTopValue = 1u << 24;

        Stream m_stream;
        public uint Range;
        public uint Code;

        public void Init(Stream stream)
        {
            m_stream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            for (int i = 0; i < 5; i++)
                Code = (Code << 8) | ReadByte();
        }

        /// <summary>Past the end of the data the coder reads zeros (only its last normalisation can get there).</summary>
        public uint ReadByte()
        {
            int b = m_stream.ReadByte();
            // This differs from the LZMA SDK. The SDK casts the -1 that marks the end of the
            // stream to a byte, so it reads 0xFF there, while this stub reads 0.
            return b < 0 ? 0u : (uint)b;
        }

        public uint DecodeDirectBits(int numTotalBits)
        {
            uint result = 0;
            for (int i = 0; i < numTotalBits; i++)
            {
                Range >>= 1;
                result <<= 1;
                if (Code >= Range)
                {
                    Code -= Range;
                    result |= 1;
                }
                if (Range < kTopValue)
                {
                    Code = (Code << 8) | ReadByte();
                    Range <<= 8;
                }
            }
            return result;
        }
    }

    public struct BitEncoder
    {
        uint Prob;

        public void Init() { Prob = 1 << 10; }

        public void Encode(Encoder encoder, uint bit)
        {
            uint bound = (encoder.Range >> 11) * Prob;
            if (bit == 0)
            {
                encoder.Range = bound;
                Prob += ((1 << 11) - Prob) >> 5;
            }
            else
            {
                encoder.Low += bound;
                encoder.Range -= bound;
                Prob -= Prob >> 5;
            }
            if (encoder.Range < Encoder.kTopValue)
            {
                encoder.Range <<= 8;
                encoder.ShiftLow();
            }
        }
    }

    public struct BitDecoder
    {
        uint Prob;

        public void Init() { Prob = 1 << 10; }

        public uint Decode(Decoder decoder)
        {
            uint bound = (decoder.Range >> 11) * Prob;
            uint bit;
            if (decoder.Code < bound)
            {
                decoder.Range = bound;
                Prob += ((1 << 11) - Prob) >> 5;
                bit = 0;
            }
            else
            {
                decoder.Range -= bound;
                decoder.Code -= bound;
                Prob -= Prob >> 5;
                bit = 1;
            }
            if (decoder.Range < Decoder.kTopValue)
            {
                decoder.Code = (decoder.Code << 8) | decoder.ReadByte();
                decoder.Range <<= 8;
            }
            return bit;
        }
    }
}
