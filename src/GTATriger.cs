using UnityEngine;

/// <summary>
/// A waypoint trigger linked to its neighbours; GetNextCPoint walks the chain through next and previous.
/// </summary>
public class GTATriger : MonoBehaviour
{
    public GTATriger next;
    public GTATriger previous;
    public bool islast;
    public bool isfrist;
}
