/*
 * Spawns the local player's chosen character over the network. Start instantiates a spawner prefab
 * and looks for the TestPlayerSpawn owned by the master client. It creates the character prefab
 * chosen in PlayerSelection and moves it to a spawn point picked by actor number. Without spawn
 * points the client disconnects and loads scene 0. When no master-owned spawner is found,
 * SpawnLate retries one second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class PlayerSpawnManager : MonoBehaviour
{
    PlayerSelection playerSelect;

    [SerializeField]
    TestPlayerSpawn spawner;

    public GameObject playerSpawnerPrefab;

    GameObject playerPrefab;

    void Start()
    {
        playerSelect = FindObjectOfType<PlayerSelection>();
        // Every client instantiates a spawner. TestPlayerSpawn.Start destroys any whose owner is
        // not the master client.
        PhotonNetwork.Instantiate(this.playerSpawnerPrefab.name, transform.position, transform.rotation, 0);

        foreach(TestPlayerSpawn spawn in FindObjectsOfType<TestPlayerSpawn>())
        {
            Debug.Log("Spawn is master?: " + spawn.photonView.Owner.IsMasterClient);
            if(spawn.photonView.Owner.IsMasterClient)
            {
                spawner = spawn;
                break;
            }
        }

        // chosenCharacter indexes characterOptions, and the prefab's name is what
        // PhotonNetwork.Instantiate loads.
        playerPrefab = playerSelect.characterOptions[playerSelect.chosenCharacter];

        if (spawner)
        {
            if (spawner.playerSpawnList.Count > 0)
            {
                // The character is created at spawn point 0 and then moved, because the actor
                // number is only read from the new view.
                PhotonView newPlayer = PhotonNetwork.Instantiate(this.playerPrefab.name, spawner.playerSpawnList[0].position, spawner.playerSpawnList[0].rotation, 0).GetComponent<PhotonView>();
                
                Debug.Log("Actor number is " + newPlayer.Owner.ActorNumber);

                // Actor numbers start at 1, so the slot is ActorNumber minus 1, wrapped by the
                // list size. For example, with 2 points, actor 2 gets index 1 and actor 3 wraps to
                // index 0.
                newPlayer.gameObject.transform.position = spawner.playerSpawnList[(newPlayer.Owner.ActorNumber - 1) % spawner.playerSpawnList.Count].position;
                newPlayer.gameObject.transform.rotation = spawner.playerSpawnList[(newPlayer.Owner.ActorNumber - 1) % spawner.playerSpawnList.Count].rotation;
            }
            else
            {
                // With no spawn points, the client leaves the room and returns to scene 0.
                PhotonNetwork.Disconnect();
                SceneManager.LoadScene(0);
            }
        }
        else
        {
            // Tries again in one second, when the master's spawner may exist on this client.
            Invoke("SpawnLate", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnLate()
    {
        // Takes whichever TestPlayerSpawn is found first, without checking its owner.
        spawner = FindObjectOfType<TestPlayerSpawn>(); //This will fix issue where spawner is null

        if (spawner.playerSpawnList.Count > 0)
        {
            PhotonView newPlayer = PhotonNetwork.Instantiate(this.playerPrefab.name, spawner.playerSpawnList[0].position, spawner.playerSpawnList[0].rotation, 0).GetComponent<PhotonView>();

            Debug.Log("Actor number is " + newPlayer.Owner.ActorNumber);

            newPlayer.gameObject.transform.position = spawner.playerSpawnList[(newPlayer.Owner.ActorNumber - 1) % spawner.playerSpawnList.Count].position;
            newPlayer.gameObject.transform.rotation = spawner.playerSpawnList[(newPlayer.Owner.ActorNumber - 1) % spawner.playerSpawnList.Count].rotation;
        }
        else
        {
            PhotonNetwork.Disconnect();
            SceneManager.LoadScene(0);
        }
    }
}
