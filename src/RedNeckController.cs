using UnityEngine;

/// <summary>
/// The hero. While alive he loses the Power of each enemy that stays in his trigger, and he is
/// dead once currentHp is 0 or less.
/// </summary>
public class RedNeckController : MonoBehaviour {

    public float maxHP = 2500;
    public float currentHp;
    public int health;
    public bool isDead;

    /// <summary>
    /// x scale is negative while he faces right.
    /// </summary>
    public bool FacingRight {

        get {

            return transform.localScale.x < 0;
        }
    }

    void Start() {

        currentHp = maxHP;
    }

    void Update() {

        if (currentHp <= 0) {
            isDead = true;
        }
    }

    void OnTriggerStay2D(Collider2D collider) {

        EnemyManager enemy = collider.gameObject.GetComponent<EnemyManager>();

        if (enemy && !isDead) {
            currentHp -= enemy.Power;
        }
    }
}
