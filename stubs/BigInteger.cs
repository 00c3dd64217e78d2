// Stand-in for the game's arbitrary-size integer class BigInteger: hands on to System.Numerics.BigInteger.
public class BigInteger
{
    private readonly System.Numerics.BigInteger value;

    private BigInteger(System.Numerics.BigInteger value) { this.value = value; }

    public static implicit operator BigInteger(int value) => new BigInteger(value);
    public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.value * b.value);
    public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.value / b.value);
    public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.value - b.value);
    public static bool operator <=(BigInteger a, BigInteger b) => a.value <= b.value;
    public static bool operator >=(BigInteger a, BigInteger b) => a.value >= b.value;

    public int IntValue() => (int)value;
}
