using UnityEngine;

/// <summary>
/// The axe. Each frame that it can attack, an enemy in its reach loses axePower.
/// </summary>
public class ShootManager : MonoBehaviour {

    public int axePower = 10;

    public bool canAttack {

        get {

            return CFInput.GetButton("Attack");
        }
    }
}
