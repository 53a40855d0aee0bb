/*
 * Makes sure a GameObject named gameObjectName exists beside this one and carries the components
 * whose types are named in classNameControl and classNameInitSequence, then destroys the
 * initializer's own object.
 */
using TALVORA.Common;
using System;
using UnityEngine;

public class InAppPurchaseInitializer : MonoBehaviour
{
	public class Verbose : TALVORA.Common.Verbose<Verbose> {}

    public string gameObjectName;
    public string classNameControl;
    public string classNameInitSequence;
	
	private void Awake()
    {
        var gameObject = GameObject.Find(this.gameObjectName);
        if (gameObject == null)
        {
            gameObject = new GameObject(this.gameObjectName);
        }
        gameObject.transform.parent = this.transform.parent;

        // Type.GetType finds a type by a bare name only in the calling assembly or mscorlib; any
        // other type needs an assembly-qualified name.
        var typeControl = Type.GetType(this.classNameControl);
        var componentControl = gameObject.GetComponent(typeControl);
        // Components are added only when missing, so running another initializer with the same
        // names adds nothing twice.
        if (componentControl == null)
        {
            componentControl = gameObject.AddComponent(typeControl);
        }

        var typeInitSequence = Type.GetType(this.classNameInitSequence);
        var componentInitSequence = gameObject.GetComponent(typeInitSequence);
        if (componentInitSequence == null)
        {
            componentInitSequence = gameObject.AddComponent(typeInitSequence);
        }
        // Only this initializer's own object is destroyed; the object that was found or created
        // stays.
        Destroy(this.gameObject);
    }
}
