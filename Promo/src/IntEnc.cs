/*
 * Holds an int in memory only in encoded form: the value plus a random shifter, XORed with a
 * random mask, with the bitwise complement kept as an anti-value so CheckAntiValue can spot edits
 * to either field. Every write through insurance draws a new mask and shifter, and every read
 * decodes. Operators and conversions return new instances rather than changing the operand. An
 * optional grow threshold makes AddValue and the + operators store zero when one addition raises
 * the value by more than the threshold. Values persist through SPlayerPrefs as a ';'-joined
 * string.
 */
using UnityEngine;

public class IntEnc
{
    /// <summary>
    /// Shared and mutable, so SetValue or AddValue on it changes it for every user.
    /// </summary>
    public static IntEnc IntEncZero = new IntEnc ();

    private Pvalue<int> value;

    private int antiValue;

    private int shifter;

    private int mask;

    /// <summary>
    /// -1 means no limit on how much one addition may raise the value.
    /// </summary>
    private int growTreshold = -1;

    //override ToString method
    public override string ToString ()
    {
        return GetValue ().ToString ();
    }

    public void SerializeStr (string name)
    {
        // Stored layout is name;encoded;anti;shifter;mask under the key name, and
        // DeSerializeFromStr parses it by position.
        SPlayerPrefs.SetString (name, name + ";" + value.value + ";" + antiValue + ";" + shifter + ";" + mask);
    }

    public static IntEnc DeSerializeFromStr (string str, int defaultValue)
    {
        // Starts as zero and is overwritten field by field on success.
        IntEnc rf = new IntEnc ();
        try {
            str = SPlayerPrefs.GetString (str);
            string[] strP = str.Split (';');

            int v = int.Parse (strP [1]);
            int a = int.Parse (strP [2]);
            int s = int.Parse (strP [3]);
            int m = int.Parse (strP [4]);


            rf.value = new Pvalue<int> (v);
            rf.antiValue = a;
            rf.shifter = s;
            rf.mask = m;

            // A mismatched anti-value, or any exception above (missing key, too few parts,
            // non-numeric text), returns defaultValue through the implicit int conversion.
            if (!rf.CheckAntiValue ()) {
                rf = defaultValue;
            }
        } catch (System.Exception ex) {
            rf = defaultValue;
        }
        return rf;
    }

    //encode standard value to value with anti-cheat protection
    private int encode (int v)
    {
        // Example: v = 5, shifter = 3, mask = 6 gives (5+3)^6 = 14, and decode gives (14^6)-3 = 5.
        // Overflow wraps in the default unchecked context, and the round trip still holds.
        return ((v + shifter) ^ mask);
    }
    //decode encoded value to standard value
    private int decode (Pvalue<int> v)
    {
        return ((v.value ^ mask) - shifter);
    }

    protected IntEnc ()
    {
        //init values
        int _value = 0;
        // With mask 1 and shifter 1, zero encodes to (0+1)^1 = 0 and the anti-value is ~0 = -1, so
        // the zero passes CheckAntiValue.
        mask = 1;
        shifter = 1;
        value = new Pvalue<int> (encode (_value));
        antiValue = ~value.value;
    }

    //constructor
    public IntEnc (int _value, int growTreshold = -1)
    {
        this.growTreshold = growTreshold;
        insurance (_value);
    }

    public void SetValue (int newValue)
    {
        insurance (newValue);
    }

    public int GetValue ()
    {
        // Swaps in a new holder with the same encoded number; the decoded value is unchanged.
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

        antiValue = ~value.value;
    }

    public bool CheckAntiValue ()
    {
        return value.value == ~antiValue;
    }

    public int AddValue (int v)
    {
        int oldValie = decode (value);
        int newValue = oldValie + v;

        // With threshold 100, adding 150 to 50 gives 200; the rise of 150 exceeds 100, so 0 is
        // stored. A decrease never trips the check.
        if ((growTreshold != -1) && ((newValue - oldValie) > growTreshold)) {
            newValue = 0;
            Debug.LogError ("variable was infected");
        }

        insurance (newValue);

        return GetValue ();
    }

    public int MulValue (int v)
    {
        // The product wraps silently on overflow before it is re-encoded.
        int newValue = decode (value) * v;
        insurance (newValue);

        return GetValue ();
    }

    public int DivValue (int v)
    {
        // v = 0 throws DivideByZeroException before the stored value changes. Division truncates
        // toward zero.
        int newValue = decode (value) / v;
        insurance (newValue);

        return GetValue ();
    }


    /// <summary>
    /// Used by the int and float + and - overloads; subtraction arrives as a negated addend. The
    /// result carries no threshold (-1).
    /// </summary>
    private static IntEnc operatorHelper (IntEnc v, int value)
    {
        int oldValie = v.GetValue ();
        int newValue = oldValie + value;

        if ((v.growTreshold != -1) && ((newValue - oldValie) > v.growTreshold)) {
            newValue = 0;
            Debug.LogError ("variable was infected");
        }

        IntEnc newF = new IntEnc (newValue, -1);
        return newF;
    }

    public override bool Equals (object obj)
    {
        if (!(obj is IntEnc))
            return false;
        return this.decode (this.value) == ((IntEnc)obj).decode (((IntEnc)obj).value);
    }

    public override int GetHashCode ()
    {
        return this.decode (this.value);
    }

    static public implicit operator IntEnc (int x)
    {
        return new IntEnc (x, -1);
    }

    static public implicit operator IntEnc (float x)
    {
        // Truncates toward zero: 3.9 becomes 3 and -3.9 becomes -3.
        return new IntEnc ((int)x, -1);
    }

    static public implicit operator int (IntEnc x)
    {
        return x.GetValue ();
    }

    static public implicit operator float (IntEnc x)
    {
        return x.GetValue ();
    }

    static public implicit operator IntEnc (FloatEnc x)
    {
        return new IntEnc ((int)x.GetValue (), -1);
    }

    

    public static IntEnc operator * (IntEnc v, IntEnc v2)
    {
        int newValue = v.GetValue () * v2.GetValue ();
        IntEnc newF = new IntEnc (newValue, -1);
        return newF;
    }

    public static IntEnc operator / (IntEnc v, IntEnc v2)
    {
        int newValue = v.GetValue () / v2.GetValue ();
        IntEnc newF = new IntEnc (newValue, -1);
        return newF;
    }

    public static IntEnc operator + (IntEnc v, int v2)
    {
        return operatorHelper (v, v2);
    }

    public static IntEnc operator + (IntEnc v, float v2)
    {
        // The float addend is truncated first, so 5 + 2.7f gives 7.
        return operatorHelper (v, (int)v2);
    }

    public static IntEnc operator - (IntEnc v, int v2)
    {
        return operatorHelper (v, -v2);
    }

    public static IntEnc operator - (IntEnc v, float v2)
    {
        return operatorHelper (v, -(int)v2);
    }

    public static IntEnc operator + (IntEnc v, IntEnc v2)
    {
        int oldValie = v.GetValue ();
        int newValue = oldValie + v2.GetValue ();

        // Only the left operand's threshold applies, and the result has none.
        if ((v.growTreshold != -1) && ((newValue - oldValie) > v.growTreshold)) {
            newValue = 0;
            Debug.LogError ("variable was infected");
        }

        IntEnc newF = new IntEnc (newValue, -1);
        return newF;
    }

    /// <summary>
    /// ++ and -- return a new object that keeps the threshold, so the operand and every other
    /// reference to it keep the old value.
    /// </summary>
    public static IntEnc operator ++ (IntEnc v)
    {
        int vn = v.decode (v.value);
        return new IntEnc (++vn, v.growTreshold);
    }

    public static IntEnc operator - (IntEnc v, IntEnc v2)
    {
        int newValue = v.GetValue () - v2.GetValue ();
        IntEnc newF = new IntEnc (newValue, -1);
        return newF;
    }

    public static IntEnc operator -- (IntEnc v)
    {
        int vn = v.decode (v.value);
        return new IntEnc (--vn, v.growTreshold);
    }

    public static bool operator > (IntEnc v, int c)
    {
        // The int comparisons swap the left operand's holder, as GetValue does, before decoding.
        v.value = new Pvalue<int> (v.value);
        return v.decode (v.value) > c;
    }

    public static bool operator >= (IntEnc v, int c)
    {
        v.value = new Pvalue<int> (v.value);
        return v.decode (v.value) >= c;
    }

    public static bool operator < (IntEnc v, int c)
    {
        v.value = new Pvalue<int> (v.value);
        return v.decode (v.value) < c;
    }

    public static bool operator <= (IntEnc v, int c)
    {
        v.value = new Pvalue<int> (v.value);
        return v.decode (v.value) <= c;
    }

    public static bool operator < (IntEnc v, IntEnc v2)
    {
        return v.GetValue () < v2.GetValue ();
    }

    public static bool operator > (IntEnc v, IntEnc v2)
    {
        return v.GetValue () > v2.GetValue ();
    }

    public static bool operator <= (IntEnc v, IntEnc v2)
    {
        return v.GetValue () <= v2.GetValue ();
    }

    public static bool operator >= (IntEnc v, IntEnc v2)
    {
        return v.GetValue () >= v2.GetValue ();   
    }

    public static bool operator == (IntEnc v, IntEnc v2)
    {
        // Compares decoded ints. A null operand throws NullReferenceException because GetValue is
        // called on it.
        return v.GetValue () == v2.GetValue ();   
    }

    public static bool operator != (IntEnc v, IntEnc v2)
    {
        return !(v.GetValue () == v2.GetValue ());   
    }
}
