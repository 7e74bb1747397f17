/*
 * Declares a Unity component class that defines no members of its own.
 */
using UnityEngine;
using UnityInput = UnityEngine.Input;
using InControl;




public class ControllerMouseSimulation : MonoBehaviour
{
}
