/*
 * Persistent scene object that moves the game from the menus into play. It loads the PlayMode
 * scene asynchronously, restores the chosen save slot, hands ships with passengers to AI control
 * and then binds the player's ship to PlayerController. Saving writes the player data and then the
 * whole slot through Core. Start marks the object to survive scene loads, so the coroutine keeps
 * running across the scene switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHandler : MonoBehaviour
{
    private static PlayerHandler _main;
    public static PlayerHandler Main {
        get {
            if (_main == null)
            {
                _main = FindObjectOfType<PlayerHandler>();
            }
            return _main;
        }
    }
    public PlayerData currentPlayer;
    public string NextLevel;
    AsyncOperation asyncLoadLevel;
    
    /// <summary>
    /// Loads the chosen slot, then adds and activates an ArtificialController on every ship with at
    /// least one passenger; LoadLevel afterwards removes any such controller from the player's
    /// ship.
    /// </summary>
    public void PrepareForPlayMode()
    {
       
            Core.Main.LoadFrom(Core.SlotPath + Core.ChosenSlot.ToString(), "");
       
        List<Person> persons = new List<Person>();
        Ship[] ships;
        ships = FindObjectsOfType<Ship>();
        foreach (Ship s in ships)
        {
            // Only the first passenger of each ship is taken as its pilot.
            if (s.Passengers.Passengers.Count > 0)
            {
                Person p = s.Passengers.Passengers[0];
                persons.Add(p);
            }
        }
        foreach (Person p in persons)
        {
            p.Container.HostEntity.gameObject.AddComponent<ArtificialController>();
            p.Container.HostEntity.gameObject.GetComponent<ArtificialController>().Activate();
        }
        Core.Main.IsInEditMode = false;
    }
    IEnumerator LoadLevel(string map, bool newGame=false)
    {
        GameObject loadingObj = GameObject.Find("LoadingScreen");
        if (loadingObj!=null)
        {
            loadingObj.SetActive(true);
        }
        // Single mode replaces the current scene, and the loop below polls every 0.2 s until
        // loading finishes.
        asyncLoadLevel = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("PlayMode", UnityEngine.SceneManagement.LoadSceneMode.Single);
        asyncLoadLevel.allowSceneActivation = true;
        
        
        while (!asyncLoadLevel.isDone)
        {
            
            yield return new WaitForSeconds(.2f);

        }



        Core.Main.MapName = map;
        
        // After the load the steps run in this order: restore the slot and AI, unpause, load the
        // player, bind PlayerController to the player ship's first passenger, drop any AI on that
        // ship, then read state from the person.
        PrepareForPlayMode();

      
        
        Core.Main.Paused = false;
        currentPlayer.LoadPlayer();
        PlayerController.Main.person = currentPlayer.PlayerShip.Passengers.Passengers[0];
        if (Main.currentPlayer.PlayerShip.gameObject.GetComponent<ArtificialController>() != null)
        {
            Destroy(Main.currentPlayer.PlayerShip.gameObject.GetComponent<ArtificialController>());
        }
        PlayerController.Main.LoadFromPerson();
        // Waits a second before adding the map marker and hiding the loading screen, which is
        // looked up again after the scene switch.
        yield return new WaitForSeconds(1f);
        UIMap.Main.AddMarker(Main.currentPlayer.PlayerShip.gameObject.transform, UIMarker.UIMarkerType.Player);
        loadingObj = GameObject.Find("LoadingScreen");
        if (loadingObj!=null)
        {
            loadingObj.SetActive(false);
        }
        // A new game whose template names a sequence launches it after 0.1 s; every other path
        // calls BlackScreen.ChangeState(0, 0) directly.
        if (newGame)
        {
            if (currentPlayer.Template != null)
            {
                if (currentPlayer.Template.SequenceToLaunch != "")
                {
                    LuaFunctions.StartSequenceWithDelay(currentPlayer.Template.SequenceToLaunch, 0.1f);
                }
                else
                {
                    BlackScreen.instance.ChangeState(0,0);
                }
            }
            else
            {
                BlackScreen.instance.ChangeState(0, 0);
            }
        }
        else
        {
            BlackScreen.instance.ChangeState(0, 0);
        }

                yield return null;
    }

    public void SaveGame()
    {
        // Player data is stored first, then Core writes the chosen slot to its path.
        currentPlayer.Save();
        Core.Main.SaveTo(Core.SlotPath + Core.ChosenSlot.ToString());
    }
    
    /// <summary>
    /// Always starts as a new game; the map name defaults to "Test".
    /// </summary>
    public void StartNewGame(string map="Test")
    {
        StartCoroutine(LoadLevel(map, true));
     
    }
    public void TransferToMap(string map)
    {
    }

    

    public void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
   
   

}
