/*
 * Drives one walking enemy that moves left or right unless static. It turns at walls and when a
 * non-character contact ends, and it stops to attack while touching a living player. Damage comes
 * from the axe overlap polled in Update and from thunder triggers, while a bomber trigger kills at
 * once. Each death plays a sound, spawns particles and increments the static deaths count. After a
 * short delay it deactivates the object and adds it to SpawnManager.objectTransferPool.
 */
using UnityEngine;
using System;

public class EnemyManager : MonoBehaviour {

    public float speed = 10;
    public bool isStatic;

    public int health = 100;
    public float power = 1.0f;

    /// <summary>
    /// Shared by all enemies. GameController resets it and turns it into the score, and GameOver
    /// reads it as the kill count.
    /// </summary>
    public static int deaths = 0;

    public ParticleSystem deathParts;
    public AudioClip deathSound,hitSound;
    public bool righted;

    public LayerMask axeLayer;
    private bool attacked;
    public Transform axeObject;

    public float Power {

        get {

            return power;
        }
    }

    private System.Random rand = new System.Random();

    private Animator animator;

    // Use this for initialization
    void Start() {

        animator = GetComponent<Animator>();
        // Only the position comes from the object named axe. canAttack and axePower are read from
        // the object tagged axe on each frame.
        axeObject = GameObject.Find("axe").transform;
    }

    private void Awake() {

        dead = false;
    }

    private Vector2 movement;
    /// <summary>
    /// attack keeps FixedUpdate from applying movement during a fight. playerKilled limits the
    /// resume after the player's death to a single time.
    /// </summary>
    private bool attack, dead, playerDead, playerKilled, thundered;


    // Update is called once per frame
    void Update() {

        // Polled every frame rather than on contact. While this enemy's collider lies within
        // 0.53 units of the axe, each frame with canAttack true subtracts axePower again.
        attacked = Array.IndexOf(Physics2D.OverlapCircleAll(axeObject.position, .53f, axeLayer), collider2D) >= 0;

        if (attacked || (health <= 0 && !dead)) {

            // Death from lost health, to the axe or to thunder, is registered on the next frame.
            if(health <= 0 && !dead) {

                audio.PlayOneShot(deathSound);
                Instantiate(deathParts, new Vector3(transform.position.x, transform.position.y, 6), Quaternion.identity);

                dead = true;
                Invoke("DeactivateGameObject", 0.4f);

                deaths++;
            }
            else if(GameObject.FindGameObjectWithTag("axe").GetComponent<ShootManager>().canAttack) {

                health -= GameObject.FindGameObjectWithTag("axe").GetComponent<ShootManager>().axePower;
                audio.PlayOneShot(hitSound);
            }
        }

        if (!isStatic) {

            if (righted) {
                // Vertical velocity is kept and only the horizontal speed is chosen here;
                // FixedUpdate applies it.
                movement = new Vector2(speed * 1f, rigidbody2D.velocity.y);

            }
            else {
                movement = new Vector2(speed * -1f, rigidbody2D.velocity.y);
            }
        }
        else {

            movement = Vector2.zero;
        }
    }

    void FixedUpdate() {

        // During an attack, the zero velocity set on contact is left in place.
        if (!dead && !attack) {
            rigidbody2D.velocity = movement;
        }
    }

    void OnTriggerEnter2D(Collider2D collider) {

        if (collider.gameObject.GetComponent<RedNeckController>()) {

            RedNeckController player = collider.gameObject.GetComponent<RedNeckController>();

            // An enemy only starts attacking a player that is alive when it enters.
            playerDead = player.isDead;

            if (!playerDead) {
                attack = true;
                animator.SetBool("attack", true);

                rigidbody2D.velocity = Vector2.zero;
            }
        }

        if(collider.gameObject.tag == "thunder" && !dead) {

            // Each thunder entry costs 75: from 100, two hits give 25 and then -50, and the next
            // Update runs the death branch.
            health -= 75;
        }

        if (collider.gameObject.tag == "bomber" && !dead) {

            audio.PlayOneShot(deathSound);
            Instantiate(deathParts, new Vector3(transform.position.x, transform.position.y, 6), Quaternion.identity);

            dead = true;
            Invoke("DeactivateGameObject", 0.2f);

            deaths++;
        }
    }

    void OnTriggerStay2D(Collider2D collider) {

        if (collider.gameObject.GetComponent<RedNeckController>()) {

            RedNeckController player = collider.gameObject.GetComponent<RedNeckController>();

            playerDead = player.isDead;

            if (playerDead && !dead && !playerKilled) {

                attack = false;
                animator.SetBool("attack", false);

                playerKilled = true;
                // Movement is applied directly here rather than waiting for the next FixedUpdate.
                rigidbody2D.velocity = movement;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider) {

        if (collider.gameObject.GetComponent<RedNeckController>()) {

            if (!dead) {
                attack = false;
                animator.SetBool("attack", false);

                rigidbody2D.velocity = movement;
            }
        }
    }

    private void Flip() {

        // The direction flag and the sprite's x scale change together, so facing matches the
        // walking direction.
        righted = !righted;
        Vector3 _theScale = transform.localScale;

        _theScale.x *= -1;

        transform.localScale = _theScale;
    }

    void OnCollisionExit2D(Collision2D collision) {

        // Ending contact with any object that is neither a player nor an enemy reverses direction.
        if (collision.gameObject.GetComponent<RedNeckController>() == null && collision.gameObject.GetComponent<EnemyManager>() == null) {

            Flip();
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {

        // A wall-tagged contact flips here on entry, and again in OnCollisionExit2D when the
        // contact ends.
        if (collision.gameObject.tag == "wall" && collision.gameObject.GetComponent<RedNeckController>() == null && collision.gameObject.GetComponent<EnemyManager>() == null) {

            Flip();
        }
    }

    private void DeactivateGameObject() {

        gameObject.SetActive(false);
        // Invoked by name after a death, so the object reaches the spawn pool already inactive.
        SpawnManager.objectTransferPool.Add(gameObject);
    }
}
