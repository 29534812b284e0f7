/*
 * Adapts java.util.Random to a wrapped System.Random: every method draws from that generator, and
 * setSeed replaces it with a newly seeded one.
 */
namespace java.util
{
    using System;

    using java.lang;
    using java.io;

    public class RandomJava : ObjectJava, Serializable
    {
        private System.Random random;

        public RandomJava(long p0)
        {
            // Casting the long seed to int keeps only its low 32 bits, so seeds that differ only
            // above those bits give the same sequence.
            random = new System.Random((int)p0);
        }

        public RandomJava()
        {
            random = new System.Random();
        }

        public virtual int next(int p0)
        {
            // Masks to the low p0-1 bits: p0 of 8 gives mask 127 and results from 0 to 127.
            return random.Next() & ((1 << (p0 - 1)) - 1);
        }

        public virtual double nextDouble()
        {
            return random.NextDouble();
        }

        public virtual int nextInt(int p0)
        {
            // Returns 0 through p0-1; System.Random returns 0 for p0 of 0 and throws
            // ArgumentOutOfRangeException for negative values.
            return random.Next(0, p0);
        }

        public virtual int nextInt()
        {
            return random.Next();
        }

        public virtual bool nextBoolean()
        {
            return random.Next() % 2 == 0;
        }

        public virtual void nextBytes(byte[] p0)
        {
            random.NextBytes(p0);
        }

        public virtual float nextFloat()
        {
            return (float)nextDouble();
        }

        public virtual long nextLong()
        {
            // Joins two draws as the high and low 32-bit halves; Next never sets bit 31, so the
            // result is never negative.
            return ((long)random.Next() << 32) | (uint)random.Next();
        }

        public virtual void setSeed(long p0)
        {
            random = new System.Random((int)p0);
        }
    }
}
