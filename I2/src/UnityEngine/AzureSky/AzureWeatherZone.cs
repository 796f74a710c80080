/*
 * Pairs a weather profile with a blend distance for the collider on the same object, and runs in
 * edit mode as well as play mode. Gizmos are drawn in the collider's local space by setting
 * Gizmos.matrix from the object's position, rotation and lossy scale. A box gets a translucent
 * fill plus a green wire outline widened by the blend distance.
 */
using UnityEngine;


namespace UnityEngine.AzureSky
{
    [ExecuteInEditMode()]
    [AddComponentMenu("Azure[Sky]/Azure Weather Zone")]
    public sealed class AzureWeatherZone : MonoBehaviour
    {
        public float blendDistance;
        public AzureWeatherProfile profile;
        
        Collider m_collider;

        void OnEnable()
        {
            m_collider = GetComponent<Collider>();
        }

        void OnDrawGizmos()
        {
            m_collider = GetComponent<Collider>();
            if (m_collider == null)
                return;
            
            if (m_collider.enabled)
            {
                var scale = transform.lossyScale;
                // Dividing by the scale keeps the blend margin in world units once Gizmos.matrix
                // scales it back up; an axis with zero scale yields infinity.
                var invScale = new Vector3(1.0f/scale.x, 1.0f/scale.y, 1.0f/scale.z);

                Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, scale);

                var type = m_collider.GetType();

                if (type == typeof(BoxCollider))
                {
                    var col = (BoxCollider)m_collider;
                    
                    Gizmos.color = gizmoColor;
			        Gizmos.DrawCube(col.center, col.size);
                    
                    Gizmos.color = Color.green;
                    // Adding 4 × blendDistance / scale to the size moves each face out by 2 ×
                    // blendDistance in world units; with blendDistance 1 and scale 2, the size
                    // grows by 2 locally and by 4 in world units.
                    Gizmos.DrawWireCube(col.center, col.size + invScale * (blendDistance * 4f));
                }
                else if (type == typeof(SphereCollider))
                {
                    var col = (SphereCollider)m_collider;
                    
                    Gizmos.DrawSphere(col.center, col.radius);
                    Gizmos.DrawWireSphere(col.center, col.radius + invScale.x * (blendDistance * 2f));
                }
                else if (type == typeof(MeshCollider))
                {
                    var col = (MeshCollider)m_collider;

                    if (!col.convex)
                        col.convex = true;

                    Gizmos.DrawMesh(col.sharedMesh);
                    Gizmos.DrawWireMesh(col.sharedMesh, Vector3.zero, Quaternion.identity, Vector3.one + invScale * (blendDistance * 4f));
		        }
            }
            
            // Cleared after drawing, since each OnDrawGizmos call fetches the collider again.
            m_collider = null;
        }

        /// <summary>
        /// Translucent green, at alpha 0.25, used to fill the box.
        /// </summary>
        Color gizmoColor = new Color(0.0f, 1.0f, 0.0f, 0.25f);
    }
}
