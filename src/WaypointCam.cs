/*
 * Collects the Transforms under this object, including its own, into the static array that FlyCam
 * follows. Awake fills the array at runtime, and OnDrawGizmos refills it in the editor. When draw
 * is set, each waypoint is drawn as a solid sphere inside a wire sphere.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {
    public static Transform[] waypoints;
    public Color WaypointsColor = new Color(1f, 0f, 0f, 1f);
    public bool draw = true;

    void Awake() {
        waypoints = gameObject.GetComponentsInChildren<Transform>();
    }

    void OnDrawGizmos() {
        if (draw == true) {
            waypoints = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform t in waypoints) {
                Gizmos.color = WaypointsColor;
                Gizmos.DrawSphere(t.position, 1f);
                Gizmos.color = WaypointsColor;
                Gizmos.DrawWireSphere(t.position, 6);
            }
        }
    }
}
