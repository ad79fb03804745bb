/*
 * Freezes every position and rotation axis of Cart's Rigidbody when Freeze is called.
 */
using UnityEngine;

public class CartBumper : MonoBehaviour
{

    public GameObject Cart;
    public void Freeze(){
        Cart.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
}
