/*
 * A pickup that hands its barrelType to the first IBarrelInteraction staying in its trigger, then
 * removes itself.
 */
using UnityEngine;

public class BarrelController : MonoBehaviour
{
    // input barrel type
    public int barrelType;


    public void OnTriggerStay(Collider other)
    {
        IBarrelInteraction barrelInteraction = other.GetComponent<IBarrelInteraction>();

        if (barrelInteraction != null)
        {
            barrelInteraction.TouchBarrel(barrelType);
            // Destroying the object right after the call means one barrel serves only one touch.
            Destroy(gameObject);
        }
    }
}
