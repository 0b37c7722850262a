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
	/// second. x turns about the object's own x axis, since a read-back x angle stays within 90
	/// degrees of level and would stick there.
	/// </summary>
	public virtual void Update () {
		transform.Rotate(rotateX*Time.deltaTime, 0, 0);
		float tempy=transform.rotation.eulerAngles.y + rotateY*Time.deltaTime;
		var temp=transform.rotation;
		var tempor=temp.eulerAngles;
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
