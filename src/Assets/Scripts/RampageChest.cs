/*
 * Chest the player opens through the ActionController. A fake chest unregisters, starts the
 * rampage on RampageRoomManager and runs StartRampage, which plays a big fog burst at the chest
 * after one second and hides the chest half a second later. A real chest unregisters, shows the
 * rampage panel and hides itself at once. Entering or leaving the trigger shows or hides the Take
 * prompt and registers or unregisters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RampageChest : MonoBehaviour, IActionControl {
    private ActionController actionController;
    private GameObject messages;
    private GameObject takeMessage;

    private RampageRoomManager rampageManager;
    private MemoryPoolManager memPoolManager;

    public bool fake;

   void Awake()
    {
        messages = GameObject.FindGameObjectWithTag("Message");
        if (messages == null)
        {
            Debug.Log("RampageChest] message is null");
        }
        else
        {
            // Take is a child of the Message object; if Message is missing, takeMessage stays
            // null.
            takeMessage = messages.transform.Find("Take").gameObject;
            if (takeMessage == null)
            {
                Debug.Log("RampageChest] takeMessage is null");
            }
        }
        rampageManager = GameObject.FindGameObjectWithTag("Rampage").GetComponent<RampageRoomManager>();
        actionController = GameObject.FindGameObjectWithTag("ActionController").GetComponent<ActionController>();
        memPoolManager = GameObject.FindGameObjectWithTag("MemoryPoolManager").GetComponent<MemoryPoolManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            takeMessage.SetActive(true);
            actionController.Register(gameObject);
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            takeMessage.SetActive(false);
            actionController.Unregister();
        }
    }

    IEnumerator StartRampage()
    {
        // By this point the manager's StartRampage has already run, so the rampage starts before
        // the fog and the hiding.
        yield return new WaitForSeconds(1f);

        GameObject fogObj = memPoolManager.oneshotFogBigParticlePool.NewItem();
        if(fogObj)
        {
            FogParticle fog = fogObj.GetComponent<FogParticle>();
            fog.Move(transform.position, memPoolManager.oneshotFogBigParticlePool);
        }

        yield return new WaitForSeconds(0.5f);

        takeMessage.SetActive(false);
        gameObject.SetActive(false);
    }

    public void Action()
    {
        if (fake)
        {
            actionController.Unregister();
            rampageManager.StartRampage();
            takeMessage.SetActive(false);
            StartCoroutine("StartRampage");
        }
        else
        {
            actionController.Unregister();
            takeMessage.SetActive(false);
            rampageManager.ShowPanel(true);
            gameObject.SetActive(false);
        }
    }
}
