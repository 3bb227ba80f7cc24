/*
 * A pooled shell casing. Move resets it and launches it with a random force and spin. Fade then
 * waits lifetime seconds, fades the colour to clear over fadetime seconds, and returns the object
 * to ShellPool.
 */
using UnityEngine;
using System.Collections;

public class Shell : MonoBehaviour {
    public Rigidbody myRigidbody;
    public float forceMin;
    public float forceMax;
    public float lifetime = 4.0f;
    public float fadetime = 2.0f;
    
    private Color origColor;
    private Material mat;
    private GameObject mpManagerObject;
    private MemoryPoolManager mpManager;
    private Transform myTransform;

    void Awake()
    {
        mpManagerObject = GameObject.FindGameObjectWithTag("MemoryPoolManager");
        mpManager = mpManagerObject.GetComponent<MemoryPoolManager>();
        // The material property gives this renderer its own instance, so fading one shell leaves
        // the others unchanged.
        mat = GetComponent<Renderer>().material;
        origColor = mat.color;
        myTransform = transform;
    }
	public void Move(Vector3 startPos, Quaternion startRotate)
    {
		// Stopping Fade by name first means a reused shell does not keep an older fade that would
		// hide it or return it early. The colour is then restored from that earlier fade.
		StopCoroutine("Fade");
		mat.color = origColor;
        myTransform.position = startPos;
        myTransform.rotation = startRotate;
        // The velocities are zeroed so momentum left from the shell's earlier use does not carry
        // into the new launch.
        myRigidbody.velocity = Vector3.zero;
        myRigidbody.angularVelocity = Vector3.zero;

        float force = Random.Range(forceMin, forceMax);
        myRigidbody.AddForce(myTransform.right * force);
        myRigidbody.AddTorque(Random.insideUnitSphere * force);

		StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
		yield return new WaitForSeconds(lifetime);

		float percent = 0.0f;
		// Example: fadetime 2 gives 0.5 per second, so percent reaches 1 after about 2 seconds. A
		// fadetime of 0 makes fadeSpeed infinite, and the fade ends after a single frame.
		float fadeSpeed = 1.0f / fadetime;
		Color initialColour = origColor;
		
		while (percent < 1.0f)
		{
			percent += Time.deltaTime * fadeSpeed;
			mat.color = Color.Lerp(initialColour, Color.clear, percent);
			yield return null;
		}

        mpManager.ShellPool.RemoveItem(this.gameObject);
        
    }
}
