/*
 * Plays one of five sound clips through the AudioSource on the same object; Awake fetches that
 * source, so each Play_ method works only after Awake has run.
 */
using UnityEngine;

public class GrillAudioManager : MonoBehaviour {
    public AudioClip Click;
    public AudioClip Baking;
    public AudioClip BakingDone;
    public AudioClip NewTray;
    public AudioClip Finish;
    private AudioSource AS;

    void Awake () {
        AS = GetComponent<AudioSource>();
    }

    public void Play_Click() {
        AS.PlayOneShot(Click);
    }
    public void Play_Baking() {
        AS.PlayOneShot(Baking);
    }
    public void Play_BakingDone() {
        AS.PlayOneShot(BakingDone);
    }
    public void Play_NewTray() {
        AS.PlayOneShot(NewTray);
    }
    public void Play_Finish() {
        AS.PlayOneShot(Finish);
    }
}
