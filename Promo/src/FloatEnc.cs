/*
 * Holds a float in memory only in encoded form: the value is negated and offset by a random
 * integer shifter, and the negated encoding is kept as an anti-value so CheckAntiValue can spot
 * edits to either field. Each write through insurance draws a new shifter and re-encodes, and each
 * read decodes. Arithmetic operators and conversions build new instances instead of changing the
 * operand. An optional grow threshold makes AddValue and the + operators store zero in place of
 * any increase larger than the threshold. Values are saved to and loaded from SPlayerPrefs as a
 * ';'-joined string.
 */
using UnityEngine;

public class FloatEnc
{
    /// <summary>
    /// A shared zero built by the protected constructor. It is mutable, so AddValue or SetValue on
    /// it changes it for every user.
    /// </summary>
    public static FloatEnc FloatEncZero = new FloatEnc ();

    private Pvalue<float> value;

    private float antiValue;

    private int shifter;

    private int mask;

    /// <summary>
    /// -1 means no limit; any other value caps how much a single addition may raise the value.
    /// </summary>
    private float growTreshold = -1;

    //override ToString method
    public override string ToString ()
    {
        return GetValue ().ToString ();
    }

    public void SerializeStr (string name)
    {
        // Stores "name;encoded;anti;shifter;mask" under the key name, the layout
        // DeSerializeFromStr parses by position.
        SPlayerPrefs.SetString (name, name + ";" + value.value + ";" + antiValue + ";" + shifter + ";" + mask);
    }

    public static FloatEnc DeSerializeFromStr (string str, int defaultValue)
    {
        // Starts as the protected constructor's zero and is overwritten field by field on success.
        FloatEnc rf = new FloatEnc ();
        try {
            str = SPlayerPrefs.GetString (str);
            string[] strP = str.Split (';');

            float v = float.Parse (strP [1]);
            float a = float.Parse (strP [2]);
            int s = int.Parse (strP [3]);
            int m = int.Parse (strP [4]);


            rf.value = new Pvalue<float> (v);
            rf.antiValue = a;
            rf.shifter = s;
            rf.mask = m;

            // If the stored encoding and anti-value disagree, or any step above throws (missing
            // key, too few parts, bad number), defaultValue is returned through the implicit int
            // conversion.
            if (!rf.CheckAntiValue ()) {
                rf = defaultValue;
            }
        } catch (System.Exception ex) {
            rf = defaultValue;
        }
        return rf;
    }

    //encode standard value to value with anti-cheat protection
    private float encode (float v)
    {
        // Example: v = 2.5 with shifter 10 encodes to 7.5, and decode gives -(7.5 - 10) = 2.5.
        return (-v + shifter);
    }
    //decode encoded value to standard value
    private float decode (Pvalue<float> v)
    {
        return (-(v.value - shifter));
    }

    protected FloatEnc ()
    {
        //init values
        float _value = 0f;
        // With shifter 1, zero encodes to 1 and the anti-value to -1, so a fresh zero passes
        // CheckAntiValue.
        mask = 1;
        shifter = 1;
        value = new Pvalue<float> (encode (_value));
        antiValue = -value.value;
    }

    //constructor
    public FloatEnc (float _value, float growTreshold = -1)
    {
        this.growTreshold = growTreshold;
        insurance (_value);
    }

    /// <summary>
    /// Takes an int only; a float argument does not convert implicitly, so floats go through the
    /// constructor or AddValue.
    /// </summary>
    public void SetValue (int newValue)
    {
        insurance (newValue);
    }

    public float GetValue ()
    {
        // Swaps in a new holder with the same encoded number, so a read allocates but does not
        // change the value.
        value = new Pvalue<float> (value);
        return decode (value);
    }

    //set new value encoded with new mask and shift
    private void insurance (float _value)
    {
        //set new random mask and shifter
        mask = Random.Range (0x3FFFFFFF, int.MaxValue);
        // Unity's int Random.Range excludes the upper bound, so shifter lies in -100..99.
        shifter = Random.Range (-100, 100);

        value = new Pvalue<float> (encode (_value));

        antiValue = -value.value;
    }

    public bool CheckAntiValue ()
    {
        return value.value == -antiValue;
    }

    public float AddValue (float v)
    {
        float oldValie = decode (value);
        float newValue = oldValie + v;

        // Only growth is limited. With threshold 100, adding 150 to 50 gives 200; the rise of 150
        // exceeds 100, so 0 is stored. Negative additions are never capped.
        if ((growTreshold != -1) && ((newValue - oldValie) > growTreshold)) {
            newValue = 0;
            Debug.LogError ("variable was infected");
        }

        insurance (newValue);

        return GetValue ();
    }

    public float MulValue (float v)
    {
        float newValue = decode (value) * v;
        insurance (newValue);

        return GetValue ();
    }

    public float DivValue (float v)
    {
        // Float division by zero does not throw; it yields infinity or NaN, which is then encoded
        // as is.
        float newValue = decode (value) / v;
        insurance (newValue);

        return GetValue ();
    }


    /// <summary>
    /// Used by the float and int + and - overloads. Subtraction arrives as a negated addend, so it
    /// never trips the threshold. The result carries no threshold (-1).
    /// </summary>
    private static FloatEnc operatorHelper (FloatEnc v, float value)
    {
        float oldValie = v.GetValue ();
        float newValue = oldValie + value;

        if ((v.growTreshold != -1) && ((newValue - oldValie) > v.growTreshold)) {
            newValue = 0;
            Debug.LogError ("variable was infected");
        }

        FloatEnc newF = new FloatEnc (newValue, -1);
        return newF;
    }

    public override bool Equals (object obj)
    {
        if (!(obj is FloatEnc))
            return false;
        return this.decode (this.value) == ((FloatEnc)obj).decode (((FloatEnc)obj).value);
    }

    public override int GetHashCode ()
    {
        // Scales by 1000 before truncating, so values that differ in the first three decimals
        // usually hash apart, e.g. 2.5 hashes to 2500.
        return (int)(this.decode (this.value) * 1000f);
    }

    static public implicit operator FloatEnc (int x)
    {
        return new FloatEnc ((float)x, -1);
    }

    static public implicit operator FloatEnc (float x)
    {
        return new FloatEnc (x, -1);
    }

    static public implicit operator int (FloatEnc x)
    {
        float f = x.GetValue ();
        // The cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
        return (int)f;
    }

    static public implicit operator float (FloatEnc x)
    {
        return x.GetValue ();
    }

    static public implicit operator FloatEnc (IntEnc x)
    {
        // Goes through the IntEnc's decoded int, so the float always has a whole-number value.
        return new FloatEnc ((float)x.GetValue (), -1);
    }


    public static FloatEnc operator * (FloatEnc v, FloatEnc v2)
    {
        // Both operands are only read; the product goes into a new instance with no threshold.
        float newValue = v.GetValue () * v2.GetValue ();
        FloatEnc newF = new FloatEnc (newValue, -1);
        return newF;
    }

    public static FloatEnc operator / (FloatEnc v, FloatEnc v2)
    {
        float newValue = v.GetValue () / v2.GetValue ();
        FloatEnc newF = new FloatEnc (newValue, -1);
        return newF;
    }

    public static FloatEnc operator + (FloatEnc v, int v2)
    {
        return operatorHelper (v, (float)v2);
    }

    public static FloatEnc operator + (FloatEnc v, float v2)
    {
        return operatorHelper (v, v2);
    }

    public static FloatEnc operator - (FloatEnc v, int v2)
    {
        return operatorHelper (v, -v2);
    }

    public static FloatEnc operator - (FloatEnc v, float v2)
    {
        return operatorHelper (v, -v2);
    }

    public static FloatEnc operator + (FloatEnc v, FloatEnc v2)
    {
        float oldValie = v.GetValue ();
        float newValue = oldValie + v2.GetValue ();

        // Only the left operand's threshold applies; the right one's is ignored.
        if ((v.growTreshold != -1) && ((newValue - oldValie) > v.growTreshold)) {
            newValue = 0;
            Debug.LogError ("variable was infected");
        }

        FloatEnc newF = new FloatEnc (newValue, -1);
        return newF;
    }

    /// <summary>
    /// ++ and -- return a new object that keeps the threshold, so the operand and every other
    /// reference to it keep the old value. + and - return new objects too.
    /// </summary>
    public static FloatEnc operator ++ (FloatEnc v)
    {
        float vn = v.decode (v.value);
        return new FloatEnc (++vn, v.growTreshold);
    }

    public static FloatEnc operator - (FloatEnc v, FloatEnc v2)
    {
        float newValue = v.GetValue () - v2.GetValue ();
        FloatEnc newF = new FloatEnc (newValue, -1);
        return newF;
    }

    public static FloatEnc operator -- (FloatEnc v)
    {
        float vn = v.decode (v.value);
        return new FloatEnc (--vn, v.growTreshold);
    }

    public static bool operator > (FloatEnc v, float c)
    {
        // The float comparisons swap the left operand's holder, as GetValue does, before decoding.
        v.value = new Pvalue<float> (v.value);
        return v.decode (v.value) > c;
    }

    public static bool operator >= (FloatEnc v, float c)
    {
        v.value = new Pvalue<float> (v.value);
        return v.decode (v.value) >= c;
    }

    public static bool operator < (FloatEnc v, float c)
    {
        v.value = new Pvalue<float> (v.value);
        return v.decode (v.value) < c;
    }

    public static bool operator <= (FloatEnc v, float c)
    {
        v.value = new Pvalue<float> (v.value);
        return v.decode (v.value) <= c;
    }

    public static bool operator < (FloatEnc v, FloatEnc v2)
    {
        return v.GetValue () < v2.GetValue ();
    }

    public static bool operator > (FloatEnc v, FloatEnc v2)
    {
        return v.GetValue () > v2.GetValue ();
    }

    public static bool operator <= (FloatEnc v, FloatEnc v2)
    {
        return v.GetValue () <= v2.GetValue ();
    }

    public static bool operator >= (FloatEnc v, FloatEnc v2)
    {
        return v.GetValue () >= v2.GetValue ();   
    }

    public static bool operator == (FloatEnc v, FloatEnc v2)
    {
        // Compares decoded floats exactly. A null operand throws NullReferenceException because
        // GetValue is called on it.
        return v.GetValue () == v2.GetValue ();   
    }

    public static bool operator != (FloatEnc v, FloatEnc v2)
    {
        return !(v.GetValue () == v2.GetValue ());   
    }
}
