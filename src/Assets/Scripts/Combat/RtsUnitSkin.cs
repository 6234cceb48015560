using UnityEngine;

// What a unit looks like.
public class RtsUnitSkin : MonoBehaviour
{
}
