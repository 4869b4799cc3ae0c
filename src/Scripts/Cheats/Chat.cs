/*
 * Runs an in-game chat where typed text is shown as a message, or run as a command when it starts
 * with "/". Update opens and closes the input: Slash opens it with "/", Return opens it and Escape
 * closes it. A non-empty line is sent on Return while the chat is open. check_commands splits the
 * line into argument and dispatches the first token: help, restart, spawning entities or XP near
 * the player, god mode and teleporting. Any message or error is cleared after 10 seconds. God mode
 * is a flag that Update turns into a full heal every frame.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Chat : MonoBehaviour
{
    public GameObject chat_manager;
    public TMP_InputField chat;
    public TMP_Text chat_text;

    public GameObject Tofu;
    public GameObject Bocolui;
    public GameObject Carrot;

    public GameObject small_xp;
    public GameObject big_xp;

    /// <summary>
    /// Found by name in Start, so the scene must hold an object named exactly "player".
    /// </summary>
    GameObject player;
    /// <summary>
    /// Scratch spawn pose written by Get_pos just before each Instantiate.
    /// </summary>
    Vector3 player_pos;
    Quaternion player_rot;

    /// <summary>
    /// Tokens of the last command, filled by Get_arguments.
    /// </summary>
    string[] argument;
    GameObject ist;

    /// <summary>
    /// Spawn count, also the out target of int.TryParse.
    /// </summary>
    int nr;

    bool godmode;
    /// <summary>
    /// Handle of the pending clear, kept so a newer message can cancel it.
    /// </summary>
    Coroutine reset_text;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
    }

    void Get_pos()
    {
        player_pos = player.transform.position;
        // The base point is 3 units up from the player. A jitter of up to 0.4 on each axis is
        // added so that several spawns do not stack exactly.
        player_pos.y += 3; //Spawns in front the player after spawning

        player_pos.y += Random.Range(-0.4f, 0.4f); //Makes to the enemies spawn at random pos if u spawn 2
        player_pos.x += Random.Range(-0.4f, 0.4f);

        player_rot = player.transform.rotation;
    }

    IEnumerator Reset_text(float time)
    {
        yield return new WaitForSeconds(time);
        // Sets a single space rather than an empty string.
        chat_text.SetText(" ");
    }

    void Invalid_Command(string err)
    {
        chat_text.SetText("! " + err);
    }

    void Update()
    {
        // Refilled every frame while on, so any damage taken between frames is undone on the next
        // frame.
        if (godmode)
        {
            Movement.health = Movement.maxhealth;
        }

        //Part of the script To Disable and Enable The chat
        if (Input.GetKeyDown(KeyCode.Slash))
        {
            Debug.Log("KOK");
            //Ading the / inside the chat when pressing the "/" key       
            chat_manager.SetActive(true);
            // Pre-fills the slash, so the player only types the command name.
            chat.text = "/";
            chat.ActivateInputField();

        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            chat_manager.SetActive(true);
            chat.ActivateInputField();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            chat_manager.SetActive(false);
            chat.DeactivateInputField();
        }

        //Ending disable and enable part

        //If chat text isnt empty send the message

        if (chat.text != "" && Input.GetKeyDown(KeyCode.Return) && chat_manager.activeSelf == true)
        {


            // The line to be sent is never empty here, so index 0 exists. If it starts with '/',
            // Split keeps that first token and argument always has at least one element.
            if (chat.text[0] == '/') //Check if the first letter is a "/" to execute a command
            {
                // A coroutine runs up to its first yield at once, so the command takes effect
                // before the input is cleared below.
                StartCoroutine(check_commands(chat.text));
            }
            else
            {
                chat_text.SetText("* " + chat.text);//Show the message to the chat
            }
            // The Return branch above reopens a closed chat on the same press, so text left from
            // before Escape is sent as soon as Enter is pressed.
            chat.text = string.Empty;
            if (reset_text != null) StopCoroutine(reset_text); //an older message's clear would wipe this one early
            // WaitForSeconds uses scaled time, so while the game is paused at timeScale 0 the text
            // stays up.
            reset_text = StartCoroutine(Reset_text(10));

        }

    }

    void Get_arguments(string command)
    {
        // RemoveEmptyEntries makes repeated spaces harmless: "/spawn  tofu   3" gives exactly
        // three tokens.
        argument = command.Split(" ", System.StringSplitOptions.RemoveEmptyEntries);
    }

    IEnumerator check_commands(string command) //Check the command if its sintax is good
    {
        Get_arguments(command);

        // Command names and arguments are compared exactly and are case-sensitive.
        if (argument[0] == "/help")
        {
            chat_text.SetText("* Type /help for help" + "\n" +
                "* Type /restart to restart game with same settings" + "\n" +
                "* Type /spawn to summon enemies" + "\n" +
                "  Arguments: <entity><amount*>" + "\n" +
                "* Type /god true/false to become a god" + "\n" +
                "* Type /tp to teleport to any valid position on the map" + "\n" +
                "  Arguments: <posx><poxy>" + "\n" +
                "* Type / for commands" + "\n" +
                "* Press enter to enter chat and esc to escape chat" + "\n" +
                "* The * symbol in arguments means 'optional'");
        }
        
        else if (argument[0] == "/restart")
        {    
            // StartGame increases plays, resets abilities and loads the "Loading" scene, keeping
            // the static settings chosen before.
            NewGameButtons.StartGame();
        }

        else if (argument[0] == "/spawn")
        {
            GameObject entity = null;
            if (argument.Length > 1)
            {
                if (argument[1] == "tofu") entity = Tofu;
                else if (argument[1] == "broccoli") entity = Bocolui;
                else if (argument[1] == "carrot") entity = Carrot;
                else if (argument[1] == "xp") entity = small_xp;
                else if (argument[1] == "bigxp") entity = big_xp;
            }
            // Sets the default amount of 1 for when no amount is given. A failed TryParse sets nr
            // to 0, which the nr < 1 check also catches.
            nr = 1;

            if (entity == null)
            {
                Invalid_Command("Unknown entity: use tofu, broccoli, carrot, xp or bigxp");
            }
            else if (argument.Length > 2 && (!int.TryParse(argument[2], out nr) || nr < 1))
            {
                Invalid_Command("The amount must be a whole number above 0");
            }
            else
            {
                for (int i = 0; i < nr; i++)
                {
                    // Called once per copy, so each copy gets its own jitter.
                    Get_pos();
                    ist = Instantiate(entity, player_pos, player_rot);
                    // Activated explicitly, so the copy is live whatever the active state of the
                    // source object.
                    ist.SetActive(true);
                }
            }
        }

        else if (argument[0] == "/god")
        {
            // Only the exact words "true" or "false" are accepted; any other argument leaves
            // godmode unchanged.
            if (argument.Length > 1 && (argument[1] == "true" || argument[1] == "false"))
            {
                godmode = argument[1] == "true";
            }
            else
            {
                Invalid_Command("Use /god true or /god false");
            }
        }

        else if (argument[0] == "/tp")
        {
            float x = 0, y = 0;
            // Both bounds are inclusive, and the player keeps its current z. "/tp 10 -5" moves the
            // player to (10, -5); "/tp 300 0" is rejected.
            if (argument.Length > 2 && float.TryParse(argument[1], out x) && float.TryParse(argument[2], out y)
                && x >= -200 && x <= 200 && y >= -80 && y <= 80)
            {
                player.transform.position = new Vector3(x, y, player.transform.position.z);
            }
            else
            {
                Invalid_Command("Not a position on the map: x from -200 to 200, y from -80 to 80");
            }
        }

        else
        {
            Invalid_Command("Unknown command, type /help");
        }
       
        
       
        // The short wait just ends the coroutine; nothing waits on it.
        yield return new WaitForSeconds(0.01f);
    }
}
