using System;
using UnityEngine;

[Serializable]
public partial class rotate : MonoBehaviour
{
	public float amtx;
	public float amty;
	public float amtz;
	public virtual void Start()
	{
		amtz = UnityEngine.Random.Range(UnityEngine.Random.Range(4f, 7f), -UnityEngine.Random.Range(4f, 7f));
		amtx = UnityEngine.Random.Range(UnityEngine.Random.Range(4f, 7f), -UnityEngine.Random.Range(4f, 8f));
		// Each speed lies between a negative bound of 4 to 8 (4 to 7 for z) and a positive bound of 4 to 7, so
		// either spin direction can occur.
		amty = UnityEngine.Random.Range(UnityEngine.Random.Range(4f, 7f), -UnityEngine.Random.Range(4f, 8f));
	}
	/// <summary>
	/// Scaling by deltaTime turns the speeds into degrees per second, independent of frame rate.
	/// </summary>
	public virtual void Update() => transform.Rotate(Time.deltaTime * amtx, Time.deltaTime * amty, Time.deltaTime * amtz);
	public virtual void Main()
	{
	}
}
