/*
 * Melee combo base class. Update counts currentTime down and, on the owner's left-click, flags a
 * pending attack and starts the Attack coroutine if no combo is running. Attack clears the hit
 * list, raises isAttacking and waits until the countdown passes zero. It then chains into another
 * Attack if a click arrived meanwhile, or ends the combo. While comboActive is set,
 * OnCollisionEnter damages each TestHealth at most once per swing. Subclasses set attackDelay and
 * damage in Start after base.Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public abstract class MeleeWeaponClass : MonoBehaviour
{
    Movement move;
    public float attackDelay;
    public float currentTime;
    public int damage;
    public bool comboActive;
    bool attacking;
    Photon.Pun.PhotonView photonView;

    List<TestHealth> enemiesHit;

    // Start is called before the first frame update
    public virtual void Start()
    {
        move = GetComponent<Movement>();
        photonView = GetComponent<Photon.Pun.PhotonView>();
        enemiesHit = new List<TestHealth>();
    }

    public virtual void Update()
    {
        // The coroutines' wait loops depend on this countdown, so they only advance while Update
        // runs.
        currentTime -= Time.deltaTime;
        
        if (Input.GetKeyDown(KeyCode.Mouse0) && photonView.IsMine)
        {
            // This is set on every click, including during a swing, which queues the next swing in
            // the chain.
            attacking = true;

            if (!comboActive)
            {
                comboActive = true;
                StartCoroutine(Attack());
            }
        }
    }

    public virtual IEnumerator Attack()
    {
        // Emptying the list per swing lets the same enemy be damaged again by the next swing.
        enemiesHit.Clear();
        attacking = false;
        move.anim.SetBool("isAttacking", true);
        currentTime = attackDelay;

        // With attackDelay 0.25 the coroutine yields for roughly 0.25 s of frames, ending once
        // Update drives currentTime below zero.
        while (currentTime >= 0)
        {
            yield return null;
        }

        if (attacking)
        {
            StartCoroutine(Attack());
        }
        else
        {
            move.anim.SetBool("isAttacking", false);
            comboActive = false;
        }
    }

    public virtual IEnumerator Attack2()
    {
        enemiesHit.Clear();
        move.anim.SetBool("isAttacking", false);
        currentTime = attackDelay;

        while (currentTime >= 0)
        {
            yield return null;
        }

        if (move.anim.GetBool("isAttacking"))
        {
            StartCoroutine(Attack3());
        }
        else
        {
            comboActive = false;
        }
    }
    public virtual IEnumerator Attack3()
    {
        enemiesHit.Clear();
        move.anim.SetBool("isAttacking", false);
        currentTime = attackDelay;

        while (currentTime >= 0)
        {
            yield return null;
        }

        move.anim.GetBool("isAttacking");
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (comboActive)
        {
            TestHealth enemy = collision.gameObject.GetComponentInParent<TestHealth>();

            if (enemy)
            {
                // Stops at the first stored match, so each enemy takes damage once per swing
                // however many collisions occur.
                if (enemiesHit.Count > 0)
                {
                    foreach (TestHealth hit in enemiesHit)
                    {
                        if (hit == enemy)
                        {
                            Debug.Log("Found a match. Don't deal damage");
                            return;
                        }
                    }

                    Debug.Log("No matches found deal damage");
                    // Sends this object's PhotonView ViewID together with the damage.
                    enemy.TakeDamage(damage, photonView.ViewID);
                    enemiesHit.Add(enemy);
                }
                else
                {
                    Debug.Log("Dealing Damage");
                    enemy.TakeDamage(damage, photonView.ViewID);
                    enemiesHit.Add(enemy);
                }
                
            }
        }
    }
}
