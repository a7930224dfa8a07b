using System.Collections.Generic;
using UnityEngine;

public class HealthMeterController : MonoBehaviour {

    private AbstractPlayerContainer localPlayer;
    private float lastHealth;
    public List<GameObject> gameObjects = new List<GameObject>();

    // Use this for initialization
    void Start () {
        localPlayer = GameManager.Instance.localPlayerContainer;
        lastHealth = localPlayer.health;
        SetActiveGameObject();
    }

    // Update is called once per frame
    void Update () {
        // A rise (health reset for a new level or the menu) refreshes the meter silently; a drop
        // refreshes it and plays a sound.
        if (lastHealth < localPlayer.health) {
            lastHealth = localPlayer.health;
            SetActiveGameObject();
        }
        if (lastHealth != localPlayer.health &&
            lastHealth > localPlayer.health) {
            lastHealth = localPlayer.health;
            SetActiveGameObject();

            // Any positive remaining health plays the hurt clip; zero or below plays the death
            // clip.
            if (localPlayer.health > 0) {
                AudioManager.PlayClipAtPosition(localPlayer.soundNearDeath, 
                                                this.gameObject.transform.position);
            } else {
                AudioManager.PlayClipAtPosition(localPlayer.soundDeath, 
                                                this.gameObject.transform.position);
            }

        }
    }

    private void SetActiveGameObject() {
        // Health is truncated toward zero, so 2.7 shows entry 2; a value at or beyond the list
        // count or below zero leaves every entry hidden.
        int activeObjIndex = (int) localPlayer.health;
        for(int i = 0; i < gameObjects.Count; i++) {
            GameObject go = gameObjects[i];
           if(go != null) {
                if (i == activeObjIndex) {
                    go.SetActive(true);
                } else {
                    go.SetActive(false);
                }
           }
        }
     }
}
