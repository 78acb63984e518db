// A working replacement of the engine's standard-assets image effect Blur: the game only turns it on and off behind its menus; draws nothing.
using UnityEngine;

public class Blur : MonoBehaviour
{
}
