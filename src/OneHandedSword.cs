using UnityEngine;

public class OneHandedSword : MeleeWeaponClass
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        // Each swing lasts a quarter second and deals 10 damage per enemy.
        attackDelay = 0.25f;
        damage = 10;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }
}
