// Stand-in for the LZMA SDK's LZMA encoder (what SevenZipHelper calls): it takes the coder
// properties SevenZipHelper sets, writes the 5 property bytes, and encodes the input as an LZMA
// stream that any LZMA decoder reads. Its parse is greedy: at each position the longest match
// found through a hash chain of 3-byte prefixes within the dictionary (the last distance is tried
// first and kept when as long), else a literal. Algorithm and MatchFinder only choose how far the
// chains are searched; NumFastBytes is the length past which a match is taken at once.
using System;
using System.IO;
using SevenZip.Compression.RangeCoder;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        int m_lc = 3, m_lp, m_pb = 2, m_numFastBytes = 32, m_chainDepth = 48;
        uint m_dictionarySize = 1 << 22;
        bool m_writeEndMarker;

        RangeCoder.Encoder m_rc = new RangeCoder.Encoder();
        BitEncoder[] m_isMatch, m_isRep, m_isRepG0, m_isRep0Long, m_posSlot, m_posSpecial, m_align, m_literals;
        LenEncoder m_len, m_repLen;

        public void SetCoderProperties(CoderPropID[] propIDs, object[] properties)
        {
            for (int i = 0; i < propIDs.Length; i++)
            {
                object value = properties[i];
                // An id with no case here is skipped silently, whereas the LZMA SDK's encoder
                // throws InvalidParamException for an id it does not handle; a value of the wrong
                // type fails in the casts with InvalidCastException rather than that exception.
                switch (propIDs[i])
                {
                    case CoderPropID.DictionarySize:
                        int size = (int)value;
                        // Out-of-range values throw ArgumentOutOfRangeException in this stub, in
                        // this case and in Check, where the LZMA SDK throws InvalidParamException.
                        if (size < 1 << 12 || size > 1 << 30)
                            throw new ArgumentOutOfRangeException("DictionarySize");
                        m_dictionarySize = (uint)size;
                        break;
                    case CoderPropID.PosStateBits: m_pb = Check((int)value, Base.kNumPosBitsMax, "PosStateBits"); break;
                    case CoderPropID.LitContextBits: m_lc = Check((int)value, 8, "LitContextBits"); break;
                    case CoderPropID.LitPosBits: m_lp = Check((int)value, 4, "LitPosBits"); break;
                    // A NumFastBytes below 5 is raised to 5 here; the LZMA SDK rejects it as an
                    // invalid parameter.
                    case CoderPropID.NumFastBytes: m_numFastBytes = Math.Max(5, Check((int)value, Base.kMatchMaxLen, "NumFastBytes")); break;
                    case CoderPropID.Algorithm: m_chainDepth = (int)value == 0 ? 16 : 48; break;
                    case CoderPropID.MatchFinder: m_chainDepth = ((string)value).ToLowerInvariant() == "bt2" ? 16 : m_chainDepth; break;
                    case CoderPropID.EndMarker: m_writeEndMarker = (bool)value; break;
                }
            }
        }

        static int Check(int value, int max, string name)
        {
            if (value < 0 || value > max)
                throw new ArgumentOutOfRangeException(name);
            return value;
        }

        public void WriteCoderProperties(Stream outStream)
        {
            outStream.WriteByte((byte)((m_pb * 5 + m_lp) * 9 + m_lc));
            for (int i = 0; i < 4; i++)
                outStream.WriteByte((byte)(m_dictionarySize >> (8 * i)));
        }

        /// <summary>Encodes inSize bytes of inStream (all of it when -1); outSize and progress are not used.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            byte[] data;
            // The whole input is read into memory before any encoding, where the LZMA SDK's
            // encoder streams it through its own window, so memory use here grows with the input;
            // a stream that ends before inSize bytes just stops the read, without an error.
            using (var buffer = new MemoryStream())
            {
                if (inSize < 0)
                    inStream.CopyTo(buffer);
                else
                {
                    byte[] chunk = new byte[1 << 16];
                    for (long left = inSize; left > 0; )
                    {
                        int read = inStream.Read(chunk, 0, (int)Math.Min(chunk.Length, left));
                        if (read <= 0)
                            break;
                        buffer.Write(chunk, 0, read);
                        left -= read;
                    }
                }
                data = buffer.ToArray();
            }

            m_isMatch = Models(Base.kNumStates << Base.kNumPosBitsMax);
            m_isRep = Models(Base.kNumStates);
            m_isRepG0 = Models(Base.kNumStates);
            m_isRep0Long = Models(Base.kNumStates << Base.kNumPosBitsMax);
            m_posSlot = Models(Base.kNumLenToPosStates << 6);
            m_posSpecial = Models(Base.kNumFullDistances - (int)Base.kEndPosModelIndex);
            m_align = Models(1 << Base.kNumAlignBits);
            m_literals = Models(0x300 << (m_lc + m_lp));
            m_len = new LenEncoder();
            m_repLen = new LenEncoder();
            m_rc.Init(outStream);

            int n = data.Length;
            int windowBits = 12;
            while (windowBits < 30 && (1 << windowBits) < Math.Min(m_dictionarySize, (uint)Math.Max(n, 1)))
                windowBits++;
            int windowMask = (1 << windowBits) - 1;
            int[] head = new int[1 << 16];
            int[] chain = new int[1 << windowBits];
            for (int i = 0; i < head.Length; i++)
                head[i] = -1;

            uint state = 0, rep0 = 0, rep1 = 0, rep2 = 0, rep3 = 0;
            uint pbMask = (1u << m_pb) - 1;
            int pos = 0;
            while (pos < n)
            {
                uint posState = (uint)pos & pbMask;
                int maxLen = Math.Min(Base.kMatchMaxLen, n - pos);
                int repLen = pos > rep0 ? MatchLength(data, pos, pos - (int)rep0 - 1, maxLen) : 0;
                int bestLen = 0, bestDistance = 0;
                if (maxLen >= 3 && repLen < m_numFastBytes)
                {
                    int candidate = head[Hash(data, pos)];
                    for (int depth = 0; candidate >= 0 && depth < m_chainDepth; depth++)
                    {
                        int distance = pos - candidate - 1;
                        if (distance >= m_dictionarySize || distance > windowMask)
                            break;
                        int len = MatchLength(data, pos, candidate, maxLen);
                        if (len > bestLen)
                        {
                            bestLen = len;
                            bestDistance = distance;
                            if (len >= m_numFastBytes)
                                break;
                        }
                        int next = chain[candidate & windowMask];
                        if (next >= candidate)
                            break;
                        candidate = next;
                    }
                }

                int step;
                if (repLen >= Base.kMatchMinLen && repLen >= bestLen)
                {
                    m_isMatch[(state << Base.kNumPosBitsMax) + posState].Encode(m_rc, 1);
                    m_isRep[state].Encode(m_rc, 1);
                    m_isRepG0[state].Encode(m_rc, 0);
                    m_isRep0Long[(state << Base.kNumPosBitsMax) + posState].Encode(m_rc, 1);
                    m_repLen.Encode(m_rc, (uint)repLen - Base.kMatchMinLen, posState);
                    state = state < 7 ? 8u : 11u;
                    step = repLen;
                }
                else if (bestLen >= 3)
                {
                    EncodeMatch(ref state, (uint)bestDistance, (uint)bestLen, posState);
                    rep3 = rep2;
                    rep2 = rep1;
                    rep1 = rep0;
                    rep0 = (uint)bestDistance;
                    step = bestLen;
                }
                else
                {
                    m_isMatch[(state << Base.kNumPosBitsMax) + posState].Encode(m_rc, 0);
                    EncodeLiteral(data, pos, state, rep0);
                    state = state < 4 ? 0 : state < 10 ? state - 3 : state - 6;
                    step = 1;
                }
                for (int end = pos + step; pos < end; pos++)
                {
                    if (pos + 3 <= n)
                    {
                        int h = Hash(data, pos);
                        chain[pos & windowMask] = head[h];
                        head[h] = pos;
                    }
                }
            }
            if (m_writeEndMarker)
                EncodeMatch(ref state, 0xFFFFFFFF, Base.kMatchMinLen, (uint)pos & pbMask);
            m_rc.FlushData();
            outStream.Flush();
        }

        void EncodeLiteral(byte[] data, int pos, uint state, uint rep0)
        {
            uint prev = pos > 0 ? data[pos - 1] : 0u;
            int lit = (int)(0x300 * ((((uint)pos & ((1u << m_lp) - 1)) << m_lc) + (prev >> (8 - m_lc))));
            uint symbol = data[pos];
            uint context = 1;
            bool matched = state >= 7;
            uint matchByte = matched ? data[pos - (int)rep0 - 1] : 0u;
            for (int i = 7; i >= 0; i--)
            {
                uint bit = (symbol >> i) & 1;
                uint index = context;
                if (matched)
                {
                    uint matchBit = (matchByte >> i) & 1;
                    index += (1 + matchBit) << 8;
                    matched = matchBit == bit;
                }
                m_literals[lit + index].Encode(m_rc, bit);
                context = (context << 1) | bit;
            }
        }

        void EncodeMatch(ref uint state, uint distance, uint len, uint posState)
        {
            m_isMatch[(state << Base.kNumPosBitsMax) + posState].Encode(m_rc, 1);
            m_isRep[state].Encode(m_rc, 0);
            m_len.Encode(m_rc, len - Base.kMatchMinLen, posState);
            uint posSlot = PosSlot(distance);
            Tree(m_posSlot, (int)(Math.Min(len - Base.kMatchMinLen, 3) << 6), 6, posSlot);
            if (posSlot >= Base.kStartPosModelIndex)
            {
                int footerBits = (int)((posSlot >> 1) - 1);
                uint baseValue = (2 | (posSlot & 1)) << footerBits;
                uint reduced = distance - baseValue;
                if (posSlot < Base.kEndPosModelIndex)
                    ReverseTree(m_posSpecial, (int)(baseValue - posSlot - 1), footerBits, reduced);
                else
                {
                    m_rc.EncodeDirectBits(reduced >> Base.kNumAlignBits, footerBits - Base.kNumAlignBits);
                    ReverseTree(m_align, 0, Base.kNumAlignBits, reduced & ((1 << Base.kNumAlignBits) - 1));
                }
            }
            state = state < 7 ? 7u : 10u;
        }

        static uint PosSlot(uint distance)
        {
            if (distance < Base.kStartPosModelIndex)
                return distance;
            int top = 31 - System.Numerics.BitOperations.LeadingZeroCount(distance);
            return (uint)(top << 1) | ((distance >> (top - 1)) & 1);
        }

        static int Hash(byte[] data, int pos)
        {
            return ((data[pos] << 8) ^ (data[pos + 1] << 4) ^ data[pos + 2] ^ (data[pos + 2] << 11)) & 0xFFFF;
        }

        static int MatchLength(byte[] data, int pos, int from, int maxLen)
        {
            int len = 0;
            while (len < maxLen && data[from + len] == data[pos + len])
                len++;
            return len;
        }

        static BitEncoder[] Models(int count)
        {
            var models = new BitEncoder[count];
            for (int i = 0; i < count; i++)
                models[i].Init();
            return models;
        }

        void Tree(BitEncoder[] models, int offset, int numBits, uint symbol)
        {
            uint m = 1;
            for (int i = numBits - 1; i >= 0; i--)
            {
                uint bit = (symbol >> i) & 1;
                models[offset + m].Encode(m_rc, bit);
                m = (m << 1) | bit;
            }
        }

        void ReverseTree(BitEncoder[] models, int offset, int numBits, uint symbol)
        {
            uint m = 1;
            for (int i = 0; i < numBits; i++)
            {
                uint bit = (symbol >> i) & 1;
                models[offset + m].Encode(m_rc, bit);
                m = (m << 1) | bit;
            }
        }

        class LenEncoder
        {
            BitEncoder[] m_choice = Models(2), m_low = Models(Base.kNumPosStatesMax << 3), m_mid = Models(Base.kNumPosStatesMax << 3), m_high = Models(1 << 8);

            public void Encode(RangeCoder.Encoder rc, uint len, uint posState)
            {
                if (len < 8)
                {
                    m_choice[0].Encode(rc, 0);
                    Sub(m_low, (int)(posState << 3), 3, len, rc);
                    return;
                }
                m_choice[0].Encode(rc, 1);
                if (len < 16)
                {
                    m_choice[1].Encode(rc, 0);
                    Sub(m_mid, (int)(posState << 3), 3, len - 8, rc);
                    return;
                }
                m_choice[1].Encode(rc, 1);
                Sub(m_high, 0, 8, len - 16, rc);
            }

            static void Sub(BitEncoder[] models, int offset, int numBits, uint symbol, RangeCoder.Encoder rc)
            {
                uint m = 1;
                for (int i = numBits - 1; i >= 0; i--)
                {
                    uint bit = (symbol >> i) & 1;
                    models[offset + m].Encode(rc, bit);
                    m = (m << 1) | bit;
                }
            }
        }
    }
}
