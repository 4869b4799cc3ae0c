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

    GameObject player;
    Vector3 player_pos;
    Quaternion player_rot;

    string[] argument;
    GameObject ist;

    int nr;

    bool godmode;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
    }

    void Get_pos()
    {
        player_pos = player.transform.position;
        player_pos.y += 3; //Spawns in front the player after spawning

        player_pos.y += Random.Range(-0.4f, 0.4f); //Makes to the enemies spawn at random pos if u spawn 2
        player_pos.x += Random.Range(-0.4f, 0.4f);

        player_rot = player.transform.rotation;
    }

    IEnumerator Reset_text(float time)
    {
        yield return new WaitForSeconds(time);
        chat_text.SetText(" ");
    }

    void Invalid_Command(string err)
    {
        chat_text.SetText("! " + err);
    }

    void Update()
    {

        //Part of the script To Disable and Enable The chat
        if (Input.GetKeyDown(KeyCode.Slash))
        {
            Debug.Log("KOK");
            //Ading the / inside the chat when pressing the "/" key       
            chat_manager.SetActive(true);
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


            if (chat.text[0] == '/') //Check if the first letter is a "/" to execute a command
            {
                StartCoroutine(check_commands(chat.text));
            }
            else
            {
                chat_text.SetText("* " + chat.text);//Show the message to the chat
            }
            chat.text = string.Empty;
            StartCoroutine(Reset_text(10));

        }

    }

    void Get_arguments(string command)
    {
        argument = command.Split(" ", System.StringSplitOptions.RemoveEmptyEntries);
    }

    IEnumerator check_commands(string command) //Check the command if its sintax is good
    {
        Get_arguments(command);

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
            NewGameButtons.StartGame();
        }
       
        
       
        yield return new WaitForSeconds(0.01f);
    }
}
