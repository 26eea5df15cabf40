/*
 * Animates a water mesh as the sum of two travelling waves. It rewrites vertex heights at most
 * once per updatetime seconds, and only for vertices within maxEyelength of eyepos. Start caches
 * the mesh's vertex array, normalizes both directions and turns each wavelength into a wave
 * number. Update shifts each vertex sideways along the waves, sets its height to the sum of two
 * cosines and pushes the array back to the mesh.
 */
using UnityEngine;

// 물 흐름 움직임 입니다
public class WaterWave : MonoBehaviour {
	public Vector3 waveDirection_1 = new Vector3(5,0,4);//한방향
	public float amp_1 = 0;
	public float omega_1;
	public float length_1;
	public float phase_1 = 0;
	public Vector3 waveDirection_2 = new Vector3(5,0,-4);//한방향
	public float amp_2 = 0;
	public float omega_2;
	public float length_2;
	public float phase_2 = 0;

	public Transform eyepos;
	public float maxEyelength = 15.0f;
	private float waveMag_1 = 0;
	private float waveMag_2 = 0;
	
	public float scrollSpeed = 0.5f; 

	public float updatetime;
	private float curUpdate = 0;

	Mesh waveMesh;
	Vector3[] vertices;

	private float waterOffset = 0;
	void Start () 
	{
		MeshFilter filter = transform.GetComponent<MeshFilter> ();
		waveMesh =  filter.mesh;
		vertices = waveMesh.vertices;
		
		waveDirection_1.Normalize ();
		// Wave number is 2π/length: a length of 10 gives about 0.628, and direction (5,0,4)
		// normalizes to about (0.781,0,0.625).
		waveMag_1 = (Mathf.PI * 2) / length_1 ;

		waveDirection_2.Normalize ();
		waveMag_2 = (Mathf.PI * 2) / length_2 ;

		if(eyepos == null)
			eyepos = GameObject.FindWithTag("MapCamera").transform;
	}

	// Update is called once per frame
	void Update () 
	{
		curUpdate += Time.deltaTime;

		// Throttles the rewrite; the waves are driven by Time.time, so frames skipped here do not
		// shift their timing.
		if (curUpdate < updatetime || gameObject==null)
		{
			return;
		}
		
		curUpdate = 0;
		Vector3 eye = eyepos.position;
		for (int i = 0; i < vertices.Length; ++i)  
		{
			Vector3 v = vertices [i];
			
			float eyelength =  (eye-v).magnitude;
			if(eyelength<maxEyelength)
			{
				float _Amp_1 = amp_1;
				float _Amp_2 = amp_2;

				// Vertices further toward negative z get smaller waves: below -3 they keep 20% of
				// the amplitude, and from -3 up to -1 they keep 60%. An amp of 0.5 at z = -2
				// becomes 0.3.
				if(v.z < -3)
				{
					_Amp_1 *= 0.2f;
					_Amp_2 *= 0.2f;
				}
				else if(v.z < -1)
				{
					_Amp_1 *= 0.6f;
					_Amp_2 *= 0.6f;
				}

				Vector3 vxz =  new Vector3(v.x,0,v.z);
				// Only the height is written back; this shifted x/z point is just where the
				// cosines are sampled. Phase is given in degrees and enters only this shift.
				vxz -= waveDirection_1/ waveMag_1 * _Amp_1 * Mathf.Sin(Vector3.Dot(waveDirection_1, vxz) - omega_1 * Time.time + Mathf.Deg2Rad * phase_1) +
						waveDirection_2 / waveMag_2 * _Amp_2 * Mathf.Sin(Vector3.Dot(waveDirection_2, vxz) - omega_2 * Time.time + Mathf.Deg2Rad * phase_2);

				vertices [i].y = Mathf.Cos(Vector3.Dot(waveDirection_1, vxz) - omega_1 * Time.time) * _Amp_1 +
								Mathf.Cos(Vector3.Dot(waveDirection_2, vxz) - omega_2 * Time.time) * _Amp_2;
			}
		}
		waveMesh.vertices = vertices; //새로운 버젼의 정점들을 설정합니다.

		if (scrollSpeed != 0)
			waterOffset = (waterOffset + Time.deltaTime * scrollSpeed) % 1;
	}
}
