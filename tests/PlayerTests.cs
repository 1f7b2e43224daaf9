/*
 * Exercises player combat, weapon assignment and hand IK by rigging or building objects, stepping
 * 0.1 s frames with optional held keys, and then checking component state. Switching the Photon
 * actor decides which actor owns what gets instantiated.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void SwordHitsEachEnemyOnceASwingAndChainsSwings()
    {
        GameObject swordsman = Scene.Rig(null);
        OneHandedSword sword = swordsman.AddComponent<OneHandedSword>();
        Animator anim = swordsman.GetComponent<Animator>();
        Transform enemy = Scene.Rig(null).transform;
        TestHealth health = enemy.GetComponent<TestHealth>();
        // Parking the enemy at x=5 for a frame makes each call a fresh approach into reach, with
        // the keys held only on the second frame.
        void Touch(float x, params KeyCode[] keys)
        {
            enemy.position = new Vector3(5, 0, 0);
            Frames(1);
            enemy.position = new Vector3(x, 0, 0);
            Frames(1, keys);
        }

        Touch(.8f);
        Assert.Equal(100, health.health);
        Touch(.8f, KeyCode.Mouse0);
        Assert.True(anim.GetBool("isAttacking"));
        Assert.Equal(90, health.health);
        // A click during the running swing must not hit the same enemy again. Yet the next plain
        // approach drops health from 90 to 80, so that click queued a second swing.
        Touch(.8f, KeyCode.Mouse0);
        Assert.Equal(90, health.health);
        Frames(1);
        Touch(.8f);
        Assert.Equal(80, health.health);
        Frames(1);
        Assert.False(anim.GetBool("isAttacking") || sword.comboActive);
    }

    [Fact]
    public void RandomizerGivesEachPlayerADistinctWeaponOnce()
    {
        Scene.Build();
        WeaponRandomizer randomizer = Object.FindObjectOfType<WeaponRandomizer>();
        PlayerSpawnManager spawning = Object.FindObjectOfType<PlayerSpawnManager>();
        spawning.enabled = false;
        Frames(1);
        // Four entries in allWeapons and six distinct names in the union mean weaponOptions holds
        // at least two names that allWeapons lacks.
        Assert.Equal((4, 6), (randomizer.allWeapons.Count, randomizer.allWeapons.Union(randomizer.weaponOptions).Count()));
        Assert.Null(Remote<TestWeaponController>().weaponName);
        // Created while actor 3 is current, this player is owned by a non-master; actor 1 is
        // restored before spawning resumes.
        PhotonNetwork.JoinAs(3);
        PhotonNetwork.Instantiate("Player", new Vector3(), Quaternion.identity);
        PhotonNetwork.JoinAs(1);
        spawning.enabled = true;
        Frames(1);
        TestWeaponController[] players = Object.FindObjectsOfType<TestWeaponController>();
        // Assert.Equal compares sequences in order, so the found players must carry the distinct
        // options in their listed order.
        Assert.Equal(randomizer.weaponOptions.Distinct(), players.Select(p => p.weaponName));
        // Overwriting a name and stepping a frame checks that nothing assigns weapons a second
        // time.
        players[0].weaponName = "Sword";
        Frames(1);
        Assert.Equal("Sword", players[0].weaponName);
    }

    [Fact]
    public void RandomizerOfNonMasterIsDestroyed()
    {
        PhotonNetwork.JoinAs(2);
        Scene.Build();
        WeaponRandomizer randomizer = Object.FindObjectOfType<WeaponRandomizer>();
        Frames(1);
        // Unity's bool conversion reports the destroyed object as false, but its managed fields
        // stay readable, so the next line can still inspect them.
        Assert.False(randomizer);
        Assert.Empty(randomizer.weaponOptions);
    }

    [Fact]
    public void HandIKHoldsTheWeaponGrips()
    {
        IKControl ik = Scene.Rig(null).GetComponent<IKControl>();
        Animator anim = ik.GetComponent<Animator>();
        Transform weapon = ik.rightHandPosition.parent, leftGrip = ik.leftHandPosition;
        ik.isActive = true;
        Frames(1);
        foreach ((AvatarIKGoal goal, Transform grip) in new[] { (AvatarIKGoal.RightHand, ik.rightHandPosition), (AvatarIKGoal.LeftHand, leftGrip) })
        {
            Assert.Equal((grip.position, grip.rotation, 1f, 1f), (anim.GetIKPosition(goal), anim.GetIKRotation(goal), anim.GetIKPositionWeight(goal), anim.GetIKRotationWeight(goal)));
        }
        // The weapon sits on the spine after the first frame and reaches the right hand only on
        // the next one.
        Assert.Same(ik.spine, weapon.parent);
        Frames(1);
        Assert.Same(ik.playerRightHand, weapon.parent);
        ik.ResetParent(weapon);
        Assert.Same(ik.spine, weapon.parent);
        ik.isActive = false;
        Frames(1);
        Assert.Null(ik.leftHandPosition);
    }

    [Fact]
    public void WeaponVisualsHideAndReturnToTheirStartingPose()
    {
        // The weapon is the parent of the right-hand grip. Its start pose is captured before any
        // frame, since the first frame hides it.
        Weapon weapon = Scene.Rig(null).GetComponent<IKControl>().rightHandPosition.parent.GetComponent<Weapon>();
        Vector3 startPosition = weapon.transform.localPosition;
        Frames(1);
        Assert.False(weapon.gameObject.activeInHierarchy);
        weapon.gameObject.SetActive(true);
        weapon.transform.localPosition = new Vector3(1, 2, 3);
        weapon.transform.Rotate(new Vector3(0, 1, 0), 30);
        weapon.DisableWeaponVisuals();
        // Both the move and the 30° turn must be undone, back to the captured position and
        // identity rotation.
        Assert.Equal((startPosition, Quaternion.identity), (weapon.transform.localPosition, weapon.transform.localRotation));
        Assert.False(weapon.gameObject.activeInHierarchy);
    }
}
