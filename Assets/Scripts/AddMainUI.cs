/*
 * Unity component whose Awake is empty, so attaching it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AddMainUI : MonoBehaviour
{
	void Awake()
	{
		
	}
}
