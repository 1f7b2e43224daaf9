using UnityEngine;
using Photon.Pun;

public class TestHealth : MonoBehaviour
{
    public float health = 100;

    [PunRPC]
    public void TakeDamage(float damage, int attackerViewID)
    {
        health -= damage;

        if (health <= 0)
        {
            GetComponent<Animator>().SetBool("Death", true);
        }
    }
}
