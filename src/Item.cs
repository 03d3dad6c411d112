/*
 * Controls one spawned object in flight. Start tags it "New Item", and FixedUpdate spins it about
 * z by rotationSpeed on each physics step. hitAway or hitPlayer then launches it upward once and
 * retags it "Old Item", so later hits do nothing.
 */
using UnityEngine;

[System.Serializable]
public class Item : MonoBehaviour{
	
	public float power = 10;
	public float score = 100;
	public int type;
	public int size;
	public bool metal;
	public float rotationSpeed;
	public int side;
	public string itemName = "";
	
    public void Start()
    {
         this.transform.tag="New Item";
	}
    
    public void FixedUpdate(){
		if(rotationSpeed!=0)transform.Rotate(new Vector3(0, 0, rotationSpeed));
	}
	
    public void hitAway(bool combo){
		if(transform.tag=="New Item"){
			
			transform.tag = "Old Item";
			
			var jumpPower = Random.Range(300, 500);
			Vector3 velocity = rigidbody.velocity;
			velocity.y = jumpPower;
			// Reverses horizontal direction and spin so the item bounces back. A combo only cuts
			// the upward speed, to a tenth, so 400 becomes 40.
			velocity.x = velocity.x *(-1);
			rigidbody.velocity = velocity;
			rotationSpeed = rotationSpeed * (-1);
            
			if (combo == true){
				velocity.y = velocity.y / 10;
				rigidbody.velocity = velocity;
			}
		}
	}
	
    public void hitPlayer(bool combo){
		if(transform.tag=="New Item"){
			
			transform.tag = "Old Item";
			
			var jumpPower = Random.Range(300, 500);
			Vector3 velocity = rigidbody.velocity;
			velocity.y = jumpPower;
			rigidbody.velocity = velocity;
            
			if (combo == true){
				velocity.y = velocity.y / 10;
				rigidbody.velocity = velocity;
			}
		}
	}
    
    public void destroy(){
        Destroy(gameObject);
    }
}
