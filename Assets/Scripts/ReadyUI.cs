/*
 * Runs a timed label sequence each time the component is enabled. It sets state to Ready, then
 * shows label3, label2, label1 and labelGO one at a time for a second each, and finally hides them
 * all, for 4 s in total.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ReadyUI : MonoBehaviour
{
    public GameObject label1;
    public GameObject label2;
    public GameObject label3;
    public GameObject labelGO;

    public virtual void Awake()
    {
        // Hides all labels in Awake, which runs before the first OnEnable, so none shows early.
        label1.SetActiveRecursively((bool)false);
        label2.SetActiveRecursively((bool)false);
        label3.SetActiveRecursively((bool)false);
        labelGO.SetActiveRecursively((bool)false);
    }
    
    public virtual void OnEnable()
    {
        // Starting the coroutine from OnEnable replays the sequence on every re-enable;
        // deactivating the GameObject stops it partway.
        StartCoroutine_Auto(ready());
    }

    private IEnumerator ready()
    {
        // Only Ready is set here; moving to the next state is left to other code.
        Player.gameState = Constant.State_Ready;
        label1.SetActiveRecursively((bool)false);
        label2.SetActiveRecursively((bool)false);
        label3.SetActiveRecursively((bool)true);
        labelGO.SetActiveRecursively((bool)false);
        yield return new WaitForSeconds((float)1);
        label1.SetActiveRecursively((bool)false);
        label2.SetActiveRecursively((bool)true);
        label3.SetActiveRecursively((bool)false);
        labelGO.SetActiveRecursively((bool)false);
        yield return new WaitForSeconds((float)1);
        label1.SetActiveRecursively((bool)true);
        label2.SetActiveRecursively((bool)false);
        label3.SetActiveRecursively((bool)false);
        labelGO.SetActiveRecursively((bool)false);
        yield return new WaitForSeconds((float)1);
        label1.SetActiveRecursively((bool)false);
        label2.SetActiveRecursively((bool)false);
        label3.SetActiveRecursively((bool)false);
        labelGO.SetActiveRecursively((bool)true);
        yield return new WaitForSeconds((float)1);
        label1.SetActiveRecursively((bool)false);
        label2.SetActiveRecursively((bool)false);
        label3.SetActiveRecursively((bool)false);
        labelGO.SetActiveRecursively((bool)false);
    }

    public virtual void Main()
    {
    }
}
