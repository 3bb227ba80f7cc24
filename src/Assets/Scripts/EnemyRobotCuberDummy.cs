/*
 * Shows a semi-transparent copy of the cube robot that fades out and then returns to its pool.
 * Awake sets the starting alpha, Move places the copy and starts Disappear, and Disappear fades
 * the material toward clear each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRobotCuberDummy : MonoBehaviour
{
    Transform myTransform;

    MemoryPool myMemoryPool;

    public MeshRenderer myRenderer;

    public float startAlpha = 0.5f;

    public float fadeTime = 2.0f;

    void Awake()
    {
        myTransform = transform;

        // The renderer may be absent when Awake runs, but Disappear needs it.
        if(myRenderer != null)
        {
            Color c = myRenderer.material.color;
            c.a = startAlpha;
            myRenderer.material.color = c;
        }
    }

    public void Move(Vector3 pos, Quaternion rot, MemoryPool memoryPool)
    {
        myTransform.position = pos;
        myTransform.rotation = rot;
        myMemoryPool = memoryPool;

        StartCoroutine("Disappear");
    }

    IEnumerator Disappear()
    {
        float alpha = startAlpha;
        // alpha starts at startAlpha and is also the blend factor toward clear. With startAlpha
        // 0.5 and fadeTime 2, it climbs at 0.5 per second, so the fade takes 1 second and begins
        // halfway to clear.
        float fadeSpeed = 1f / fadeTime;

        Color color = myRenderer.material.color;

        while(alpha < 1)
        {
            alpha += Time.deltaTime * fadeSpeed;
            myRenderer.material.color = Color.Lerp(color, Color.clear, alpha);
            yield return null;
        }

        myMemoryPool.RemoveItem(gameObject);
    }
}
