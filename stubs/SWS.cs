// Stand-in for the SWS waypoint package: a path is a PathManager whose children are the
// waypoints; splineMove, while enabled, moves its object along its path at its speed.
using UnityEngine;

namespace SWS
{
    public class WaypointManager : MonoBehaviour { }

    public class PathManager : MonoBehaviour { }

    public class splineMove : MonoBehaviour
    {
        public float speed = 5;
        public PathManager pathContainer;
        int next;

        void Update()
        {
            if (pathContainer == null || next >= pathContainer.transform.childCount) return;
            Vector3 to = pathContainer.transform.GetChild(next).position - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= step) { transform.position = transform.position + to; next++; }
            else transform.position = transform.position + to * (step / to.magnitude);
        }
    }
}
