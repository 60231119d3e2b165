/*
 * Forwards its inspector-set number and string to GameManager.Stuff_Fun when Stuff_Finaly is
 * called.
 */
using UnityEngine;

public class Stuff_FuncWali : MonoBehaviour {

    public int a;
    public string obj;

    public void Stuff_Finaly()
    {
        GameManager.instance.Stuff_Fun(a, obj);
    }
}
