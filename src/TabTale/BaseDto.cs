/*
 * Gives game messages a binary form. Serialize lets a subclass write its fields to a BinaryWriter
 * over a MemoryStream through DoSerialize, then returns the bytes. Desserialize reads them back
 * through DoDesserialize. Each subclass must read its fields in the same order and types as it
 * writes them. PingDto adds no fields, so its payload is empty.
 */
using System.IO;

namespace TabTale
{
    public class BaseDto
    {
        public byte[] Serialize()
        {
            byte[] result;
            using (var memStream = new MemoryStream())
            {
                using (var binaryWriter = new BinaryWriter(memStream))
                {
                    DoSerialize(binaryWriter);
                }
                // The bytes are taken after the writer's disposal has flushed it;
                // MemoryStream.ToArray still works after the stream is closed.
                result = memStream.ToArray();
            }

            return result;
        }

        public void Desserialize(byte[] data)
        {
            using (var memStream = new MemoryStream(data))
            {
                using (var binaryReader = new BinaryReader(memStream))
                {
                    DoDesserialize(binaryReader);
                }
            }
        }

        protected virtual void DoSerialize(BinaryWriter writer)
        {
        }

        protected virtual void DoDesserialize(BinaryReader reader)
        {
        }
    }

    public class GameOverDto : BaseDto
    {
        public int score;

        protected override void DoSerialize(BinaryWriter writer)
        {
            // BinaryWriter writes the int as 4 little-endian bytes, so a score of 300 becomes 2C
            // 01 00 00.
            writer.Write(score);
        }

        protected override void DoDesserialize(BinaryReader reader)
        {
            // Throws EndOfStreamException if fewer than 4 bytes remain, for example on a PingDto's
            // empty payload.
            score = reader.ReadInt32();
        }
    }

    public class PingDto : BaseDto
    {
    }

    public class ReadyDto : BaseDto
    {
        public int level;

        protected override void DoSerialize(BinaryWriter writer)
        {
            writer.Write(level);
        }

        protected override void DoDesserialize(BinaryReader reader)
        {
            level = reader.ReadInt32();
        }
    }

    public class SyncRealtimeDto : BaseDto
    {
        public int randomSeed;

        protected override void DoSerialize(BinaryWriter writer)
        {
            writer.Write(randomSeed);
        }

        protected override void DoDesserialize(BinaryReader reader)
        {
            randomSeed = reader.ReadInt32();
        }
    }
}
