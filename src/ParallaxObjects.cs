/*
 * Moves parallax layers against the player's motion. A background layer scrolls its material's
 * texture offset, and a parent layer moves its transform opposite the force. Any other object only
 * gets a random speed, position and scale at start.
 */
using UnityEngine;

public class ParallaxObjects : MonoBehaviour
{
	public float moveSpeed;
	public bool isbg;
	public bool isParent;

	private Material mat;

	private void Start()
	{
		if(isbg)
		{
			mat = GetComponent<MeshRenderer>().material;
		}
		else if(!isParent)
		{
			moveSpeed = Random.Range(0.01f, 0.03f);
			transform.localPosition = new Vector3(Random.Range(-32f, 32f), Random.Range(-32f, 32f), 0);
			float scale = Random.Range(0.4f, 1f);
			transform.localScale = new Vector3(scale, scale, 1);
		}
	}

	public void GetForce(Vector3 force)
	{
		if(force == Vector3.zero)
			return;
		if(isbg)
		{
			mat.mainTextureOffset += (Vector2)force * moveSpeed;
		}
		else if(isParent)
		{
			transform.position -= force * moveSpeed;
		}
	}
}
