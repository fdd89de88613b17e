// Stands in for the Standard Assets image effect Blur (full-screen blur): nothing is drawn, only enabled is kept.
using UnityEngine;

public class Blur : MonoBehaviour
{
}
