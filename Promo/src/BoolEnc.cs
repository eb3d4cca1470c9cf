/*
 * Keeps a boolean, or any int whose sign stands for true or false, in memory only in scrambled
 * form. The plain number is shifted by a random offset and XORed with a random mask, and the
 * bitwise complement of the result is kept beside it so CheckAntiValue can tell whether either
 * field was changed on its own. Every write goes through insurance, which draws a fresh mask and
 * shifter, and every read decodes. A decoded value above zero counts as true; zero or below counts
 * as false. The operators compare instances by truth rather than by exact number, and let them be
 * used directly in if statements.
 */
using UnityEngine;

public class BoolEnc
{
    private Pvalue<int> value;

    private int antiValue;

    private int shifter;

    private int mask;

    //override ToString method
    public override string ToString ()
    {
        return GetValue ().ToString ();
    }

    public string SerializeStr (string name)
    {
        // Fields are joined with ';' in a fixed order (name, encoded value, anti-value, shifter,
        // mask), and DeSerializeFromStr reads them back by position.
        return name + ";" + value.value + ";" + antiValue + ";" + shifter + ";" + mask;
    }

    public static BoolEnc DeSerializeFromStr (string str)
    {
        // Index 0 holds the name and is ignored. Fewer than five parts throws
        // IndexOutOfRangeException, and a non-numeric part throws from int.Parse. The anti-value
        // is restored but not checked here.
        string[] strP = str.Split (';');

        int v = int.Parse (strP [1]);
        int a = int.Parse (strP [2]);
        int s = int.Parse (strP [3]);
        int m = int.Parse (strP [4]);

        BoolEnc io = new BoolEnc () { value = new Pvalue<int> (v), antiValue = a, shifter = s, mask = m };
        return io;
    }

    //encode standard value to value with anti-cheat protection
    private int encode (int v)
    {
        // Round trip example: v = 5, shifter = 3, mask = 6 gives (5+3)^6 = 14, and decode gives
        // (14^6)-3 = 5. Int overflow wraps in the default unchecked context.
        return ((v + shifter) ^ mask);
    }
    //decode encoded value to standard value
    private int decode (Pvalue<int> v)
    {
        return ((v.value ^ mask) - shifter);
    }

    static int boolTrue = 74356;

    protected BoolEnc ()
    {
        
    }

    //constructor
    public BoolEnc (int _value)
    {
        insurance (_value);
    }

    public void SetValue (bool newValue)
    {
        // True is stored as +boolTrue and false as -boolTrue, so only the sign matters to the
        // operators below.
        insurance (newValue ? boolTrue : -boolTrue);
    }

    public int GetValue ()
    {
        // Swaps in a new holder with the same encoded number before decoding, so the stored value
        // itself does not change.
        value = new Pvalue<int> (value);
        return decode (value);
    }

    //set new value encoded with new mask and shift
    private void insurance (int _value)
    {
        //set new random mask and shifter
        mask = Random.Range (1073741823, int.MaxValue);
        // Unity's int Random.Range excludes the upper bound, so shifter lies in -100000..99999.
        shifter = Random.Range (-100000, 100000);

        value = new Pvalue<int> (encode (_value));

        // The encoded value and its complement must always be written together, or CheckAntiValue
        // fails.
        antiValue = ~value.value;
    }

    public bool CheckAntiValue ()
    {
        return value.value == ~antiValue;
    }

    public int AddValue (int v)
    {
        int newValue = decode (value) + v;
        insurance (newValue);

        return GetValue ();
    }

    public int MulValue (int v)
    {
        int newValue = decode (value) * v;
        insurance (newValue);

        return GetValue ();
    }

    public int DivValue (int v)
    {
        // v = 0 throws DivideByZeroException before the stored value is touched. Integer division
        // truncates toward zero, e.g. 7 / 2 = 3.
        int newValue = decode (value) / v;
        insurance (newValue);

        return GetValue ();
    }

    public override bool Equals (object obj)
    {
        if (!(obj is BoolEnc))
            return false;
        return this.decode (this.value) == ((BoolEnc)obj).decode (((BoolEnc)obj).value);
    }

    public override int GetHashCode ()
    {
        return this.decode (this.value);
    }

    public static bool operator true (BoolEnc x)
    {
        return x.decode (x.value) > 0;
    }

    public static bool operator false (BoolEnc x)
    {
        return x.decode (x.value) <= 0;
    }

    static public implicit operator BoolEnc (bool x)
    {
        if (x == true) {
            return new BoolEnc (boolTrue);
        } else {
            return new BoolEnc (-boolTrue);
        }
    }

    static public explicit operator bool (BoolEnc x)
    {
        return x.decode (x.value) > 0 ? true : false ; 
    }

    /// <summary>
    /// Returns a BoolEnc, not a bool. It is true when both operands have the same truth (both above
    /// zero, or both at or below zero), e.g. decoded 3 and 9 give true, and operator true lets the
    /// result drive an if.
    /// </summary>
    public static BoolEnc operator == (BoolEnc x, BoolEnc y)
    {
        if (x.decode (x.value) > 0 && y.decode (y.value) > 0) {
            return new BoolEnc (boolTrue);
        } else if (x.decode (x.value) <= 0 && y.decode (y.value) <= 0) {
            return new BoolEnc (boolTrue);
        } else {
            return new BoolEnc (-boolTrue);
        }
    }

    public static BoolEnc operator != (BoolEnc x, BoolEnc y)
    {
        if (x.decode (x.value) > 0 && y.decode (y.value) <= 0) {
            return new BoolEnc (boolTrue);
        } else if (x.decode (x.value) <= 0 && y.decode (y.value) > 0) {
            return new BoolEnc (boolTrue);
        } else {
            return new BoolEnc (-boolTrue);
        }
    }
}
