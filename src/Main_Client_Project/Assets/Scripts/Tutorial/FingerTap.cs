using UnityEngine;

// A finger showing where to tap or drag.
public class FingerTap : MonoBehaviour
{
}
