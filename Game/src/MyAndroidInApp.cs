/*
 * Receives billing results as named callbacks and shows each one as status text. The
 * purchase-failed and consume callbacks also set ControlActive on the stats display, refresh its
 * money and call HalfWayWhiteOff on BlackBody.
 */
using UnityEngine;

public class MyAndroidInApp : MonoBehaviour {
  public GUIText GuiText;
  
  public void Start () {
    }
  public void Update () {  }
  
  /// <summary>
  /// The support callbacks only change the text, appending Er after a fixed label.
  /// </summary>
  public void billingSupportedEventJs()   { GuiText.text = "billingSupported"; }
  public void billingNotSupportedEventJs(string Er) { GuiText.text = "billingNotSupported "+Er; }
  
  /// <summary>
  /// Objects are looked up by name on every call, so StatsDisplay and BlackBody must exist in the
  /// scene with these components; otherwise GameObject.Find returns null and the component access
  /// throws.
  /// </summary>
  public void purchaseFailedEventJs(string Er)  { GuiText.text = "purchaseFailedEventJs "+Er; GameObject.Find ("StatsDisplay").GetComponent<StatDisplaySc>().ControlActive = true;
                                               GameObject.Find ("StatsDisplay").GetComponent<StatDisplaySc>().UpdateMoney(); GameObject.Find ("BlackBody").GetComponent<WhiteBodySc>().HalfWayWhiteOff(); }
                                               
  /// <summary>
  /// The consume success and failure callbacks run the same three steps, so the interface comes
  /// back the same way in both cases and only the label differs.
  /// </summary>
  public void consumePurchaseSucceededEventJs(string Er)  { GuiText.text = "consumePurchaseSucceededEventJs "+Er; GameObject.Find("StatsDisplay").GetComponent<StatDisplaySc>().ControlActive = true;
                                                          GameObject.Find ("StatsDisplay").GetComponent<StatDisplaySc>().UpdateMoney(); GameObject.Find ("BlackBody").GetComponent<WhiteBodySc>().HalfWayWhiteOff(); }
  public void consumePurchaseFailedEventJs(string Er)  { GuiText.text = "consumePurchaseFailedEventJs "+Er; GameObject.Find("StatsDisplay").GetComponent<StatDisplaySc>().ControlActive = true;
                                                      GameObject.Find ("StatsDisplay").GetComponent<StatDisplaySc>().UpdateMoney(); GameObject.Find ("BlackBody").GetComponent<WhiteBodySc>().HalfWayWhiteOff(); }
  }
