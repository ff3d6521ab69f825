/*
 * Unity component whose Awake is empty, so attaching it has no effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class AddSelectedCar : MonoBehaviour
{
    void Awake()
    {
    }
}
