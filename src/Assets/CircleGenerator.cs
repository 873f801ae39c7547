/*
 * Builds a unit circle in the x-y plane as a LineRenderer polyline when the object starts, placing
 * one vertex every 0.1 radians; Update does nothing.
 */
using UnityEngine;

public class CircleGenerator : MonoBehaviour {

    void Start()
    {
		Color c1 = new Color(1, 1, 1, 0);
        Color c2 = new Color(1, 1, 1, 0);
		float xc, zc; 
		float radius = 1.0f;
		float theta_step = 0.1f;
		// 2π/0.1+1 ≈ 63.8 truncates to 63 vertices, so theta runs from 0 to 6.2.
		int segments = (int)(2*Mathf.PI/theta_step+1);
		
		
        LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = new Material(Shader.Find("Transparent/Diffuse"));
        lineRenderer.SetColors(c1, c2);
        lineRenderer.SetWidth(.1f, .1f);
        lineRenderer.SetVertexCount(segments);

		int i = 0;        
		for(float theta=0; i < segments; theta += theta_step)
		{
			xc = radius*Mathf.Cos (theta);
			zc = radius*Mathf.Sin (theta);
			Vector3 tmpPos = new Vector3(xc, zc, 0.0f);
			
			lineRenderer.SetPosition (i, tmpPos);
			i += 1;
		}
    }

    void Update()
    {
    }
}
