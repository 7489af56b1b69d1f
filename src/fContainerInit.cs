/*
 * On Awake, initializes fnotecontainer's grid data and then its row data.
 */
using UnityEngine;

public class fContainerInit : MonoBehaviour {

	private void Awake()
	{
		fnotecontainer.InitGridInfo();
        fnotecontainer.InitRowInfo();
	}
}
