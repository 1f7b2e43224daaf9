// The host's part: joins the room as actor 1 (the master), builds the scene and runs a frame of 0.1 s a line
// of standard input, holding the keys the line names; "wait N" runs N seconds, "at X Y Z" moves the local player.
using System;
using System.Globalization;
using System.Linq;
using Photon.Pun;
using UnityEngine;

PhotonNetwork.JoinAs(1);
Scene.Build();

PlayerController Local() => UnityEngine.Object.FindObjectsOfType<PlayerController>().FirstOrDefault(p => p.GetComponent<PhotonView>().IsMine);

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    PlayerController local = Local();
    float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);

    if (words.FirstOrDefault() == "wait")
    {
        for (double frames = Math.Round(Number(1) * 10); frames > 0; frames--) Engine.Step(.1f);
    }
    else if (words.FirstOrDefault() == "at")
    {
        if (local) local.transform.position = new Vector3(Number(1), Number(2), Number(3));
    }
    else
    {
        Engine.Step(.1f, words.Select(Enum.Parse<KeyCode>).ToArray());
    }

    local = Local();
    WeaponClass gun = local ? local.GetComponents<WeaponClass>().FirstOrDefault(w => w.enabled) : null;
    string health = string.Join(", ", UnityEngine.Object.FindObjectsOfType<TestHealth>().Select(h => $"actor {h.GetComponent<PhotonView>().Owner.ActorNumber} {h.health}"));
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.0} s] local player {1}, {2}; health: {3}",
        Engine.time, local ? "at " + local.transform.position : "not spawned",
        gun ? $"{gun.GetType().Name} {gun.currentAmmo}/{gun.reserveAmmo}{(gun.isReloading ? " reloading" : "")}" : "no gun", health));
}
