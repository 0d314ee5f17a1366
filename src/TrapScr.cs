/*
 * Runs an object that starts hidden. madePoint shows it and spins it, and when the Hero touches
 * it, it scores through MapManagerScr and hides again. Awake clones shadowObj as a hidden child,
 * and its name switches between "201" while off and "200" while active.
 */
using UnityEngine;


public class TrapScr : MonoBehaviour {

	Renderer rend;
	Collider col;
	Vector3 startPoint;
	bool trap;
	MapManagerScr mapSc;
	Rigidbody rb;
	ParticleSystem myParticles;

	public GameObject shadowObj;
	Renderer rendShadow;
	Transform tmpTrans;
	Vector3 tmpVector3;
	Quaternion tmpRotation;
	bool work;

	void Awake()
    {	
		rend=GetComponent<Renderer>();
		name="201";
		GameObject cloned;
		
		/////// ATTENZIONE QUESTO
		Mesh mesh=gameObject.GetComponent<MeshFilter>().mesh;
		 mesh.Optimize();
		 mesh.RecalculateNormals();
		/////////////
		tmpVector3=gameObject.transform.localPosition;
		tmpRotation=shadowObj.transform.rotation;
		
		// The clone is parented here and stored back into shadowObj, so later show or hide calls
		// act on this instance and not on the prefab.
		cloned = (GameObject)Object.Instantiate(shadowObj,tmpVector3,tmpRotation);
		
		tmpTrans=gameObject.transform;
		
		cloned.transform.parent=gameObject.transform;
		rendShadow=cloned.GetComponent<Renderer>();
		
		myParticles=GetComponent<ParticleSystem>();
		rendShadow.enabled=false;
		shadowObj=cloned;
		
			tmpVector3=shadowObj.transform.position;
				tmpVector3.y=-1.39f;
					shadowObj.transform.position=tmpVector3;
		// Starts inactive; only madePoint turns it back on.
		gameObject.SetActive(false);
		col=GetComponent<Collider>();
		startPoint=gameObject.transform.localPosition;
    }
	void angular()
	{
		uint dimension=2;
		
		Vector3 vLanciato= new Vector3(0,dimension,0);
		rb=GetComponent<Rigidbody>();
		rb.angularVelocity=Vector3.zero;
		// Spins it about the y axis at 2 radians per second.
		rb.angularVelocity=vLanciato;
	}
	
	public void off()
	{
		rend.enabled=false;
		rendShadow.enabled=false;
		work=false;
		name="201";
		gameObject.SetActive(false);

	}
	public void madePoint()
	{	gameObject.SetActive(true);
		name="200";
		rend.enabled=true;
		rendShadow.enabled=true;
		work=true;
		tmpVector3=gameObject.transform.position;
			tmpVector3.y=-0.1f;
				gameObject.transform.position=tmpVector3;
		
		trap=false;
		rend.material.color=Color.magenta;
		angular();
	}
	
    void OnTriggerEnter(Collider other)
    {
		// Contacts are ignored unless work is true; madePoint sets work and off clears it.
		if(work){
		if(other.name=="Hero" && trap){
		
		}else
		if(other.name=="Hero" && !trap){
		mapSc.scorePlus(0);
		mapSc.scorePlus(1);
		off();
		}
		}
	
	}

	public void setMap(MapManagerScr _map)
	{
		rend.enabled=false;
		tmpVector3=gameObject.transform.position;
			tmpVector3.y=-0.3f;
				gameObject.transform.position=tmpVector3;
		// This is the only place mapSc is set, so setMap must run before a contact can score.
		mapSc=_map;
	}
	
}
