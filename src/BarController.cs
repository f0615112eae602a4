/*
 * A trigger zone that forwards enter, exit and stay events to any IBarInteraction on the touching
 * collider. Stay calls are limited to one per refreshRate seconds, and the timer is shared by all
 * colliders.
 */
using UnityEngine;

public class BarController : MonoBehaviour
{
    public float refreshRate;

    private float lastStayInteraction;
    private void Start()
    {
        // Starting at -refreshRate makes Time.time - lastStayInteraction exceed refreshRate as
        // soon as Time.time is above zero. The first stay therefore fires at once; with
        // refreshRate 2, a stay at t=0.5 gives 2.5 > 2.
        lastStayInteraction = -refreshRate;
    }

    public void OnTriggerEnter(Collider other)
    {
        IBarInteraction barInteraction = other.GetComponent<IBarInteraction>();
        if (barInteraction != null)
        {
            barInteraction.EnterInBar();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        IBarInteraction barInteraction = other.GetComponent<IBarInteraction>();
        if (barInteraction != null)
        {
            barInteraction.ExitBar();
        }
    }

    public void OnTriggerStay(Collider other)
    {
        IBarInteraction barInteraction = other.GetComponent<IBarInteraction>();
        if (barInteraction != null)
        {
            if (Time.time - lastStayInteraction > refreshRate)
            {
                barInteraction.StayInBar();
                lastStayInteraction = Time.time;
            }
        }
    }
}
