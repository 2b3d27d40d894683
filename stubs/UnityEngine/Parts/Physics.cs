// Stand-in for Unity's UnityEngine.Physics: casts hit only the object the host aims at (Host.Aimed).
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Cast(ray, float.PositiveInfinity, out hitInfo);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo) => Cast(ray, float.PositiveInfinity, out hitInfo);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) => Cast(ray, maxDistance, out hitInfo);

        /// <summary>Hits the aimed object at its position when it is set, active, within reach and has a collider.</summary>
        private static bool Cast(Ray ray, float maxDistance, out RaycastHit hitInfo)
        {
            hitInfo = default;
            GameObject aimed = Host.Aimed;
            if (aimed == null || !aimed.activeInHierarchy)
            {
                return false;
            }
            Collider collider = aimed.GetComponentQuiet(typeof(Collider)) as Collider;
            if (collider == null || !collider.enabled)
            {
                return false;
            }
            Vector3 point = aimed.transform.position;
            float distance = Vector3.Distance(ray.origin, point);
            if (distance > maxDistance)
            {
                return false;
            }
            hitInfo.point = point;
            hitInfo.normal = (ray.origin - point).normalized;
            hitInfo.distance = distance;
            hitInfo.collider = collider;
            return true;
        }
    }
}
