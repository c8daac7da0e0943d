/*
 * Holds an ordered list of waypoint transforms and a target, and draws the waypoints in the Scene
 * view: a cyan sphere inside a wider wire ring at each point, green lines between neighbours, and
 * a line closing the loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class WayPointsContainer : MonoBehaviour {
    public Transform target;
    public List<Transform> waypoints = new List<Transform>();
    
    void OnDrawGizmos() {
        for (int i = 0; i < waypoints.Count; i++) {
            // Null slots are skipped and get no lines to or from them.
            if (!waypoints[i]) continue;
            Gizmos.color = new Color(0, 1f, 1f, 0.3f);

            Gizmos.DrawSphere(waypoints[i].transform.position, 0.5f);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 1.5f);

            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0) {
                Gizmos.color = Color.green;
                if (i < waypoints.Count - 1) {
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                }

                // The closing line is drawn again on each pass where i < Count - 2, so a list of
                // two points gets none.
                if (i < waypoints.Count - 2) {
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
                }
            }
        }
    }
}
