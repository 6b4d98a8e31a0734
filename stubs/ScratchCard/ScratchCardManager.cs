// Stand-in for the scratch-card asset's ScratchCardManager (the asset is not here): Erase.cs only
// declares a field of this type, so it is an empty component.
using UnityEngine;

public class ScratchCardManager : MonoBehaviour
{
}
