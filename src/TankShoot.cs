using UnityEngine;

/// <summary>
/// A tank's gun. EnemyDamageEffect only keeps a reference to it.
/// </summary>
public class TankShoot : MonoBehaviour {
}
