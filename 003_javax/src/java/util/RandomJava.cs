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

        public RandomJava(long seed)
        {
            // Casting the long seed to int keeps only its low 32 bits, so seeds that differ only
            // above those bits give the same sequence.
            random = new System.Random((int)seed);
        }

        public RandomJava()
        {
            random = new System.Random();
        }

        public virtual int next(int bits)
        {
            // Keeps only the low bits-1 bits: a bits of 8 gives mask 127 and results from 0 to 127.
            return random.Next() & ((1 << (bits - 1)) - 1);
        }

        public virtual double nextDouble()
        {
            return random.NextDouble();
        }

        public virtual int nextInt(int bound)
        {
            // Returns 0 through bound-1; System.Random returns 0 for a bound of 0 and throws
            // ArgumentOutOfRangeException for negative values.
            return random.Next(0, bound);
        }

        public virtual int nextInt()
        {
            return random.Next();
        }

        public virtual bool nextBoolean()
        {
            return random.Next() % 2 == 0;
        }

        public virtual void nextBytes(byte[] bytes)
        {
            random.NextBytes(bytes);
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

        public virtual void setSeed(long seed)
        {
            random = new System.Random((int)seed);
        }
    }
}
