/*
 * Base for components that offer one ability, triggered by UseAbility.
 */
using UnityEngine;

public abstract class SpecialAbility : MonoBehaviour {
    
    public abstract void UseAbility();
}
