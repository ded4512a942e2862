/*
 * An empty component with no fields or methods that also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DiyEffect__FullOnly : MonoBehaviour
{

}
