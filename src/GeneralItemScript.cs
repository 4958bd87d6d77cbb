/*
 * Holds an item ID and a pallet ID as inspector-set fields on a component.
 */
using UnityEngine;
using UnityEngine.UI;

using EvlaTix;

public class GeneralItemScript : MonoBehaviour {

    public string itemID;
    public string PalletID;

    void Start() {
       
    }

    private void OnClick() {
        
    }
    
}
