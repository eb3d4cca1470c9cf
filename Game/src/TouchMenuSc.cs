/*
 * Drags the target vertically with the first touch when that touch begins on a MenuScrolebl-tagged
 * collider, then lets it coast after release. A tap that barely moves on MenuSelector calls Select
 * on that collider's SelectorSc instead.
 */
using UnityEngine;

public class TouchMenuSc : MonoBehaviour {
  public bool ActiveTarget = false;
  public Transform target;

  public Vector2 touchDeltaPosition;
  private RaycastHit hit;
  private float timet;
  private bool timetSet;
  private float SlidePow;
  private bool wasMoved;

  public void Update () {
    if (Input.touchCount > 0) {
      if (Input.GetTouch(0).phase == TouchPhase.Began) {
        Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
        // hit is kept in a field so the release step can check which collider the touch began on.
        if (Physics.Raycast (ray, out hit)) {
          if (hit.collider.tag == "MenuScrolebl") { 
            wasMoved = false;
            SlidePow = 0;
            touchDeltaPosition.y = 0;
            ActiveTarget = true; 
            }
          else ActiveTarget =false;
          }  
        }
      if (ActiveTarget) {
        if (Input.GetTouch(0).phase == TouchPhase.Moved) {
          if (target) {
            touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            target.Translate(0,touchDeltaPosition.y*0.03f,0);
            // A single frame with more than 0.5 units of vertical movement marks the touch as a
            // drag and stops the tap from selecting.
            if (!wasMoved) { if (Mathf.Abs(touchDeltaPosition.y) > 0.5f) wasMoved = true; }
            }
          }
        if (Input.GetTouch(0).phase == TouchPhase.Ended) {
          timetSet = false;
          ActiveTarget = false;
          // Only a last-frame delta above 7 keeps momentum; for example, a delta of 10 moves the
          // target 0.3 units per frame as it starts to coast.
          if (Mathf.Abs(touchDeltaPosition.y) > 7) SlidePow = touchDeltaPosition.y; else {SlidePow = 0; touchDeltaPosition.y = 0;}
          
          if (!wasMoved && hit.collider.name == "MenuSelector") (hit.collider.transform.GetComponent<SelectorSc>()).Select();
          }
        }    
      }
      else {
      if (!timetSet) { timetSet = true; timet = Time.time; }
      if (timetSet) {
        // The blend is the seconds since the first touch-free frame minus |delta|*0.005; Lerp
        // clamps it to 0..1. With a delta of 10, the speed holds for 0.05 s and reaches zero at
        // 1.05 s.
        SlidePow = Mathf.Lerp(SlidePow,0,(Time.time - (timet + Mathf.Abs(touchDeltaPosition.y*0.005f))));
        target.Translate(0,SlidePow*0.03f,0);
        }
      }
    }
}
