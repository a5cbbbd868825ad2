using UnityEngine;

public class CharacterRPG : MonoBehaviour {
	public GameObject thunder;					//prefab xristoyerino
	public AudioClip thunderSound;				//xristoyerino sygrounismou
	public ParticleSystem berserker;			//prefab zerk
	public AudioClip berserkerSound;			//zerk sygrounismou
	public GameObject bomb;						//prefab bomber
	public AudioClip bombsound;					//bomber sygrounismou

	public bool zerk = true;					//flag zerk
	public bool thunderbolt = true;				//flag xristoyerino
	public bool bomber = true;					//flag bomber
	private float bombX;						//x position of the first bomb
	private int lastDeaths;						//death count of the last check

	void Update () {
		//we've got 3 powers
		CalculatePowers();
	}
	public void Thunder(){
		//thunder
		if(thunderbolt&&Time.timeScale>0){
			float boltX = gameObject.transform.position.x;
			audio.PlayOneShot(thunderSound);
			// 28 bolts, one unit apart, run leftward from the hero: at x=5 they span 5 down to
			// -22, and each is removed after one second.
			for(int i=0;i<=27;i++){
				GameObject bolt = Instantiate(thunder,new Vector3(boltX,gameObject.transform.position.y+4,gameObject.transform.position.z), Quaternion.identity) as GameObject;
				boltX--;
				DestroyObject(bolt,1);
			}
			thunderbolt = false;	
		}
	}
	
	public void Bomber(){
		//bomber
		if(bomber&&Time.timeScale>0){
			bombX = gameObject.transform.position.x;
			audio.PlayOneShot(bombsound);
			// 20 bombs, 1.5 below the hero, run from his x down to x-19, and each is removed after
			// one second.
			for(int i=0;i<=19;i++){
				GameObject droppedBomb = Instantiate(bomb,new Vector3(bombX,gameObject.transform.position.y-1.5f,gameObject.transform.position.z), Quaternion.Euler(90,0,0)) as GameObject;
				bombX--;
				DestroyObject(droppedBomb,1);
			}
			bomber = false;
		}
	
	}
	
	public void Bersek(){
		//zerk
		if(zerk&&Time.timeScale>0){
		audio.PlayOneShot(berserkerSound);
		if(gameObject.GetComponent<RedNeckController>().FacingRight){
		Instantiate(berserker,new Vector3(gameObject.transform.position.x+0.5f,gameObject.transform.position.y-1.3f,gameObject.transform.position.z), Quaternion.Euler(-90,0,0));
		Instantiate(berserker,new Vector3(gameObject.transform.position.x+0.5f,gameObject.transform.position.y-1.3f,gameObject.transform.position.z), Quaternion.Euler(-90,0,0));
		}else{
		Instantiate(berserker,new Vector3(gameObject.transform.position.x-0.5f,gameObject.transform.position.y-1.3f,gameObject.transform.position.z), Quaternion.Euler(-90,0,0));
		Instantiate(berserker,new Vector3(gameObject.transform.position.x-0.5f,gameObject.transform.position.y-1.3f,gameObject.transform.position.z), Quaternion.Euler(-90,0,0));
			}
		// The hero grows to 1.5 scale after 0.6 s; EndZerk restores 0.7 scale and axe power 10
		// after 10 s.
		Invoke("InvokeZerk",0.6f);
		GameObject axe = GameObject.Find("axe");
		axe.GetComponent<ShootManager>().axePower = 1000;
		Invoke("EndZerk",10f);
		zerk = false;
		}
	}
	private void InvokeBomber(){
		Instantiate(bomb,new Vector3(bombX,gameObject.transform.position.y,gameObject.transform.position.z), Quaternion.identity);
	}
	
	//invoke the zerking
	private void InvokeZerk(){
		// x scale is negative when facing right, so the sprite keeps its mirroring at the new
		// size.
		if(gameObject.GetComponent<RedNeckController>().FacingRight){
			gameObject.transform.localScale = new Vector3(-1.5f,1.5f,1);
		}else{
			gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
		}
	}
	
	//end zerk power
	private void EndZerk(){
		if(gameObject.GetComponent<RedNeckController>().FacingRight){
			gameObject.transform.localScale = new Vector3(-0.7f,0.7f,1);
			}else{
			gameObject.transform.localScale = new Vector3(0.7f,0.7f,1);
		}
		GameObject axe = GameObject.Find("axe");
		axe.GetComponent<ShootManager>().axePower = 10;
	}
	
	
	/// <summary>
	/// A power recharges when the death count is one past a multiple of its interval, e.g. zerk at
	/// 1, 11 and 21 kills. Only a new death count recharges, so a power used at 11 kills stays used.
	/// </summary>
	private void CalculatePowers(){
		int deaths = EnemyManager.deaths;
		if(deaths==lastDeaths){
			return;
		}
		lastDeaths = deaths;
		if(deaths%10==1&&!zerk){
			zerk=true;
		}
		if(deaths%18==1&&!thunderbolt){
			thunderbolt = true;
		}
		if(deaths%30==1&&!bomber){
			bomber = true;
		}
	}
}
