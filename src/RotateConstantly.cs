using UnityEngine;

[System.Serializable]
public class RotateConstantly : MonoBehaviour {
	
	public float rotateX;
	public float rotateY;
	public float rotateZ;
	
	public virtual void Start () {
		
	}
	
	/// <summary>
	/// Each axis is advanced separately and written back before the next is read, so the rates are
	/// degrees per second applied one after another. Example: rotateY=90 turns a quarter turn per
	/// second.
	/// </summary>
	public virtual void Update () {
		float tempo=transform.rotation.eulerAngles.x + rotateX*Time.deltaTime;
		var temp=transform.rotation;
		var tempor=temp.eulerAngles;
		tempor.x=tempo;
		temp.eulerAngles=tempor;
		transform.rotation=temp;
		float tempy=transform.rotation.eulerAngles.y + rotateY*Time.deltaTime;
		temp=transform.rotation;
		tempor=temp.eulerAngles;
		tempor.y=tempy;
		temp.eulerAngles=tempor;
		transform.rotation=temp;
		float tempz=transform.rotation.eulerAngles.z + rotateZ*Time.deltaTime;
		temp=transform.rotation;
		tempor=temp.eulerAngles;
		tempor.z=tempz;
		temp.eulerAngles=tempor;
		transform.rotation=temp;
	}
}
