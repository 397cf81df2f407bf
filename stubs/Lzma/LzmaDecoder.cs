// Stand-in for the LZMA SDK's LZMA decoder (what SevenZipHelper calls): it reads the 5 property
// bytes (lc/lp/pb and the dictionary size) and decodes an LZMA stream of literals, matches and
// repeated matches into the output, up to the size given, or to the end marker when the size is -1.
using System;
using System.IO;
using SevenZip.Compression.RangeCoder;

namespace SevenZip.Compression.LZMA
{
    public class Decoder
    {
        int m_lc = 3, m_lp, m_pb = 2;
        uint m_dictionarySize = 1 << 23;

        RangeCoder.Decoder m_rc = new RangeCoder.Decoder();
        BitDecoder[] m_isMatch, m_isRep, m_isRepG0, m_isRepG1, m_isRepG2, m_isRep0Long, m_posSlot, m_posSpecial, m_align, m_literals;
        LenDecoder m_len, m_repLen;

        byte[] m_window;
        int m_windowPos;
        long m_total;
        Stream m_out;

        public void SetDecoderProperties(byte[] properties)
        {
            // Short or out-of-range properties throw ArgumentException in this stub; the LZMA
            // SDK's decoder throws its own InvalidParamException for them.
            if (properties.Length < 5 || properties[0] >= 9 * 5 * 5)
                throw new ArgumentException("invalid LZMA properties");
            int d = properties[0];
            m_lc = d % 9;
            d /= 9;
            m_lp = d % 5;
            m_pb = d / 5;
            m_dictionarySize = BitConverter.ToUInt32(properties, 1);
        }

        /// <summary>progress is not reported.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            m_isMatch = Models(Base.kNumStates << Base.kNumPosBitsMax);
            m_isRep = Models(Base.kNumStates);
            m_isRepG0 = Models(Base.kNumStates);
            m_isRepG1 = Models(Base.kNumStates);
            m_isRepG2 = Models(Base.kNumStates);
            m_isRep0Long = Models(Base.kNumStates << Base.kNumPosBitsMax);
            m_posSlot = Models(Base.kNumLenToPosStates << 6);
            m_posSpecial = Models(Base.kNumFullDistances - (int)Base.kEndPosModelIndex);
            m_align = Models(1 << Base.kNumAlignBits);
            m_literals = Models(0x300 << (m_lc + m_lp));
            m_len = new LenDecoder();
            m_repLen = new LenDecoder();
            m_window = new byte[Math.Max(m_dictionarySize, 1u << 12)];
            m_windowPos = 0;
            m_total = 0;
            m_out = outStream;
            m_rc.Init(inStream);

            uint state = 0, rep0 = 0, rep1 = 0, rep2 = 0, rep3 = 0;
            uint pbMask = (1u << m_pb) - 1, lpMask = (1u << m_lp) - 1;
            while (outSize < 0 || m_total < outSize)
            {
                uint posState = (uint)m_total & pbMask;
                if (m_isMatch[(state << Base.kNumPosBitsMax) + posState].Decode(m_rc) == 0)
                {
                    byte prev = m_total > 0 ? GetByte(0) : (byte)0;
                    int lit = (int)(0x300 * ((((uint)m_total & lpMask) << m_lc) + ((uint)prev >> (8 - m_lc))));
                    uint symbol = 1;
                    if (state >= 7)
                    {
                        uint matchByte = GetByte(rep0);
                        do
                        {
                            uint matchBit = (matchByte >> 7) & 1;
                            matchByte <<= 1;
                            uint bit = m_literals[lit + ((1 + matchBit) << 8) + symbol].Decode(m_rc);
                            symbol = (symbol << 1) | bit;
                            if (bit != matchBit)
                                break;
                        }
                        while (symbol < 0x100);
                    }
                    while (symbol < 0x100)
                        symbol = (symbol << 1) | m_literals[lit + symbol].Decode(m_rc);
                    PutByte((byte)symbol);
                    state = state < 4 ? 0 : state < 10 ? state - 3 : state - 6;
                    continue;
                }
                uint len;
                if (m_isRep[state].Decode(m_rc) == 1)
                {
                    // Corrupt input raises InvalidDataException here and at the distance check
                    // further down; the LZMA SDK's decoder throws its DataErrorException in the
                    // same cases.
                    if (m_total == 0)
                        throw new InvalidDataException("LZMA data error");
                    if (m_isRepG0[state].Decode(m_rc) == 0)
                    {
                        if (m_isRep0Long[(state << Base.kNumPosBitsMax) + posState].Decode(m_rc) == 0)
                        {
                            state = state < 7 ? 9u : 11u;
                            PutByte(GetByte(rep0));
                            continue;
                        }
                    }
                    else
                    {
                        uint distance;
                        if (m_isRepG1[state].Decode(m_rc) == 0)
                            distance = rep1;
                        else
                        {
                            if (m_isRepG2[state].Decode(m_rc) == 0)
                                distance = rep2;
                            else
                            {
                                distance = rep3;
                                rep3 = rep2;
                            }
                            rep2 = rep1;
                        }
                        rep1 = rep0;
                        rep0 = distance;
                    }
                    len = m_repLen.Decode(m_rc, posState);
                    state = state < 7 ? 8u : 11u;
                }
                else
                {
                    rep3 = rep2;
                    rep2 = rep1;
                    rep1 = rep0;
                    len = m_len.Decode(m_rc, posState);
                    state = state < 7 ? 7u : 10u;
                    uint posSlot = Tree(m_posSlot, (int)(Math.Min(len, 3) << 6), 6);
                    if (posSlot >= Base.kStartPosModelIndex)
                    {
                        int footerBits = (int)((posSlot >> 1) - 1);
                        rep0 = (2 | (posSlot & 1)) << footerBits;
                        if (posSlot < Base.kEndPosModelIndex)
                            rep0 += ReverseTree(m_posSpecial, (int)(rep0 - posSlot - 1), footerBits);
                        else
                        {
                            rep0 += m_rc.DecodeDirectBits(footerBits - Base.kNumAlignBits) << Base.kNumAlignBits;
                            rep0 += ReverseTree(m_align, 0, Base.kNumAlignBits);
                        }
                    }
                    else
                        rep0 = posSlot;
                    if (rep0 == 0xFFFFFFFF)
                        break;
                    if (rep0 >= m_total || rep0 >= m_dictionarySize)
                        throw new InvalidDataException("LZMA data error");
                }
                for (len += Base.kMatchMinLen; len > 0 && (outSize < 0 || m_total < outSize); len--)
                    PutByte(GetByte(rep0));
            }
            Flush();
        }

        byte GetByte(uint distance)
        {
            int i = m_windowPos - (int)distance - 1;
            return m_window[i < 0 ? i + m_window.Length : i];
        }

        void PutByte(byte b)
        {
            m_window[m_windowPos++] = b;
            m_total++;
            if (m_windowPos == m_window.Length)
                Flush();
        }

        void Flush()
        {
            m_out.Write(m_window, 0, m_windowPos);
            if (m_windowPos == m_window.Length)
                m_windowPos = 0;
            else
                m_out.Flush();
        }

        static BitDecoder[] Models(int count)
        {
            var models = new BitDecoder[count];
            for (int i = 0; i < count; i++)
                models[i].Init();
            return models;
        }

        /// <summary>A symbol of numBits bits, highest bit first, from the tree of models at offset.</summary>
        uint Tree(BitDecoder[] models, int offset, int numBits)
        {
            uint m = 1;
            for (int i = 0; i < numBits; i++)
                m = (m << 1) | models[offset + m].Decode(m_rc);
            return m - (1u << numBits);
        }

        /// <summary>The same, lowest bit first.</summary>
        uint ReverseTree(BitDecoder[] models, int offset, int numBits)
        {
            uint m = 1, symbol = 0;
            for (int i = 0; i < numBits; i++)
            {
                uint bit = models[offset + m].Decode(m_rc);
                m = (m << 1) | bit;
                symbol |= bit << i;
            }
            return symbol;
        }

        class LenDecoder
        {
            BitDecoder[] m_choice = Models(2), m_low = Models(Base.kNumPosStatesMax << 3), m_mid = Models(Base.kNumPosStatesMax << 3), m_high = Models(1 << 8);

            public uint Decode(RangeCoder.Decoder rc, uint posState)
            {
                if (m_choice[0].Decode(rc) == 0)
                    return Sub(m_low, (int)(posState << 3), 3, rc);
                if (m_choice[1].Decode(rc) == 0)
                    return 8 + Sub(m_mid, (int)(posState << 3), 3, rc);
                return 16 + Sub(m_high, 0, 8, rc);
            }

            static uint Sub(BitDecoder[] models, int offset, int numBits, RangeCoder.Decoder rc)
            {
                uint m = 1;
                for (int i = 0; i < numBits; i++)
                    m = (m << 1) | models[offset + m].Decode(rc);
                return m - (1u << numBits);
            }
        }
    }

    /// <summary>The LZMA format's constants.</summary>
    static class Base
    {
        public const int kNumStates = 12;
        public const int kNumPosBitsMax = 4;
        public const int kNumPosStatesMax = 1 << kNumPosBitsMax;
        public const int kNumLenToPosStates = 4;
        public const int kNumAlignBits = 4;
        public const uint kStartPosModelIndex = 4;
        public const uint kEndPosModelIndex = 14;
        public const int kNumFullDistances = 1 << 7;
        public const uint kMatchMinLen = 2;
        public const int kMatchMaxLen = 273;
    }
}
