// Stand-in for the FastBloom camera image effect: the game only looks the component up by type.
using UnityEngine;

public class FastBloom : MonoBehaviour
{
}
