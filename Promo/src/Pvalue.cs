/*
 * Mutable holder for one value; the second constructor copies another holder's current value.
 */
using UnityEngine;

public class Pvalue<T>
{
    public T value = default(T);

    public Pvalue (T _value)
    {
        value = _value;
    }

    public Pvalue (Pvalue<T> pVal)
    {
        value = pVal.value;
    }
}
