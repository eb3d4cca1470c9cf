/*
 * Walks through IntEnc usage: 6 is stored, AddValue(6) makes 12, adding 6 and then 7 gives 25, and
 * the value is then saved under the key "value" and read back with default 0.
 */
using UnityEngine;

public class DemoEnc : MonoBehaviour
{
    IntEnc value;

    private void Awake ()
    {
        value = 6;
        int vv = value;
        value = vv;
        value.SetValue (vv);
        value.AddValue (vv);
        value = value + vv;
        value = value + 7;
        if (value == 25) {
            Debug.Log ("value is 25");    
        }
        Debug.Log ("value=" + value);
        value.SerializeStr ("value");
        value = IntEnc.DeSerializeFromStr ("value", 0);
        Debug.Log ("value=" + value);
    }
}
