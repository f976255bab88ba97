/*
 * Handles one ring checkpoint in a chain. When the player passes through, it plays a ding,
 * activates the next ring, points the gameplay handler's checkpoint at that ring, then destroys
 * itself. On level 6, the ring named "Ring (3)" also triggers an engine failure on the player's
 * plane.
 */
using UnityEngine;


public class RingCollisionEnabler : MonoBehaviour
{
    public GameObject nextRing;
    public bool temp;
    /// <summary>
    /// Each ring registers itself on Awake, so the last ring to wake is the checkpoint until a ring
    /// is passed.
    /// </summary>
    void Awake()
    {
        Gameplay_Script_Handler.gsh.nextcheckpointtransorm = this.transform;
    }

    void OnTriggerEnter(Collider col)
    {

        // Tests the root's tag, so a hit on any child collider of the player counts.
        if (col.transform.root.CompareTag("Player"))
        {
            // Latches before the deferred Destroy takes effect, so a second player collider in the
            // same step cannot repeat the effects.
            if (!temp)
            {

                temp = true;
                if (SoundManager_Script._instance != null)
                {
                    SoundManager_Script._instance.dingSoundEffect();
                }

                if (nextRing != null)
                {
                    nextRing.SetActive(true);
                    Gameplay_Script_Handler.gsh.nextcheckpointtransorm = nextRing.transform;
                }

                if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 6 && transform.name.Equals("Ring (3)"))
                {

                    Instantiate(Gameplay_Script_Handler.gsh.engineExplosion, Gameplay_Script_Handler.gsh.player.transform.position,
                      Gameplay_Script_Handler.gsh.player.transform.rotation);

                    GameObject engineSmoke = Instantiate(Gameplay_Script_Handler.gsh.engineSmoke, Gameplay_Script_Handler.gsh.player.transform.position,
                        Gameplay_Script_Handler.gsh.player.transform.rotation);

                    engineSmoke.transform.SetParent(Gameplay_Script_Handler.gsh.player.transform);
                    // The smoke is attached to the player at a fixed local offset; the engine
                    // power is then capped at 15 and the propeller animation stopped.
                    engineSmoke.transform.localPosition = new Vector3(-0.4f, 3.16f, 10.95f);
                    Gameplay_Script_Handler.gsh.player.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController>().setMaxEnginePower(15f);
                    Gameplay_Script_Handler.gsh.player.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplanePropellerAnimator>().enabled = false;

                }
                Destroy(this.gameObject);


            }

        }
    }
}
