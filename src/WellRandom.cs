using System;

/// <summary>
/// WELL512 pseudo-random generator (Panneton, L'Ecuyer and Matsumoto): 512 bits of state in
/// sixteen 32-bit words. Well512 is the shared instance, seeded from the clock.
/// </summary>
public class WellRandom
{
    public static readonly WellRandom Well512 = new WellRandom((uint)Environment.TickCount);

    uint[] state = new uint[16];
    int index = 0;

    /// <summary>
    /// Fills the state from the seed with a 32-bit linear congruential step, so no word is zero.
    /// </summary>
    public WellRandom(uint seed)
    {
        uint s = seed;
        for (int i = 0; i < 16; i++)
        {
            s = s * 1812433253u + (uint)i + 1u;
            state[i] = s;
        }
    }

    public uint NextUInt()
    {
        uint a, b, c, d;
        a = state[index];
        c = state[(index + 13) & 15];
        b = a ^ c ^ (a << 16) ^ (c << 15);
        c = state[(index + 9) & 15];
        c ^= (c >> 11);
        a = state[index] = b ^ c;
        d = a ^ ((a << 5) & 0xDA442D24u);
        index = (index + 15) & 15;
        a = state[index];
        state[index] = a ^ b ^ d ^ (a << 2) ^ (b << 18) ^ (c << 28);
        return state[index];
    }

    /// <summary>
    /// An integer from min (included) to max (excluded).
    /// </summary>
    public int Next(int min, int max)
    {
        return min + (int)(NextUInt() % (uint)(max - min));
    }
}
