/*
 * Unity component whose only behavior is playing the MasterAudio "Punch" sound from Punch.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class AIPeople : MonoBehaviour {
    public void Awake() {
    }

    private void Punch(string type) {
        MasterAudio.PlaySound("Punch");
    }

    private void Update() {
    }
}
