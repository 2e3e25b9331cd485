/*
 * Flies this object around the waypoint loop held in WaypointCam.waypoints. Each frame it turns
 * toward the current waypoint and moves along its own facing. When it gets within magnitudeMax of
 * that waypoint, it advances the index, wrapping back to zero after the last one. It depends on
 * WaypointCam having filled the static array first.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {
    private int currentWaypoint;
    public float rotateSpeed = 1f;
    public float moveSpeed = 10f;
    public float magnitudeMax = 10f;
    // Update is called once per frame
    void Update() {
        if (WaypointCam.waypoints.Length > 0) {
            // The waypoint is converted into this transform's local space, so the distance check
            // below is affected by this object's scale.
            Vector3 waypointRelativePos = transform.InverseTransformPoint(new Vector3(
                WaypointCam.waypoints[currentWaypoint].position.x,
                WaypointCam.waypoints[currentWaypoint].position.y,
                WaypointCam.waypoints[currentWaypoint].position.z));

            Vector3 pos = new Vector3(
                WaypointCam.waypoints[currentWaypoint].position.x,
                WaypointCam.waypoints[currentWaypoint].position.y,
                WaypointCam.waypoints[currentWaypoint].position.z);

            Quaternion rotation = Quaternion.LookRotation(pos - transform.position);
            // t = deltaTime * rotateSpeed, e.g. 0.0167 at 60 fps with rotateSpeed 1, so each frame
            // covers only a small share of the remaining angle and the turn eases in.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);


            //move towards the game object that is the waypoint
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // The object moves along its current facing rather than straight at the waypoint, so
            // its path arcs while the rotation catches up.
            transform.position += forward * moveSpeed * Time.deltaTime;

            //check that remaining distance to switch to next waypoint
            if (waypointRelativePos.magnitude < magnitudeMax) {
                //switch to next waypoint
                currentWaypoint++;
                //restart
                if (currentWaypoint >= WaypointCam.waypoints.Length) {
                    // The loop restarts from index zero once every waypoint has been reached.
                    currentWaypoint = 0;
                }
            }
        }
    }
}
