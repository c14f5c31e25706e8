using UnityEngine;

/// <summary>
/// Opens two side gates once every code block shows its matching symbol; the gates slide apart for
/// about 1.2 seconds.
/// </summary>
public class GateScript : MonoBehaviour 
{
    /// <summary>
    /// Read by code block index, so it needs at least as many entries as codeBlocksToCheck or the
    /// check throws.
    /// </summary>
    public int[] gateCombination;
    public int gateCombinationLength = 3;
    public GameObject[] codeBlocksToCheck;

    private Transform sideGate1;
    private Transform sideGate2;
    private float myGateOpenTimer = 1.2f;
    private float myGateOpenCounter;

    private bool isGateOpening;
    private bool gateIsOpened;

    public AudioClip gateOpenSound;
    public Light levelEndLight;

    // Use this for initialization
    void Start () 
    {
        sideGate1 = transform.FindChild("SideGate1");
        sideGate2 = transform.FindChild("SideGate2");
    }

    // Update is called once per frame
    void Update () 
    {
        //see if we're in the right code
        if (CheckGateCombination() && isGateOpening == false)
        {
            audio.clip = gateOpenSound;
            audio.Play();

            //flag for the next phase of this script
            isGateOpening = true;

            //turn on a new Light source for this level
            levelEndLight.color = Color.green;

            //have the interact button manifest itself
            GameObject interact = GameObject.Find("InteractButton");
            interact.GetComponent<InteractButtonScript>().manifestSwirl = true;

            //if we're here, we're actually done in CodePanel!
            for (int i = 0; i < codeBlocksToCheck.Length; i++)
            {
                // Marks the blocks done so the code panel treats them as completed.
                codeBlocksToCheck[i].GetComponent<CodeBlockScript>().blockIsCompleted = true;
            }

        }

        //keep opening until the gates are open
        if(isGateOpening && !gateIsOpened)
        {
            //open the gates
            sideGate1.transform.Translate(Vector3.up * Time.deltaTime);
            // Each gate moves one unit per second; after the 1.2 s timer each has moved about 1.2
            // units.
            sideGate2.transform.Translate(Vector3.down * Time.deltaTime);
            myGateOpenCounter += Time.deltaTime;
        }

        //stop opening the gates
        if(myGateOpenCounter >= myGateOpenTimer)
        {
            gateIsOpened = true;
        }
    }

    //this function checks if the player entered in the correct combination
    private bool CheckGateCombination()
    {
        //see what the values of the code blocks are
        bool gateIsCorrect = true;

        //check if they have the right combination
        for(int i = 0; i < codeBlocksToCheck.Length; i++)
        {
            // This loop sets each block's symbolCorrect, so it runs every frame and also drives
            // the per-block feedback.
            if(codeBlocksToCheck[i].GetComponent<CodeBlockScript>().mySymbolID != gateCombination[i])
            {
                codeBlocksToCheck[i].GetComponent<CodeBlockScript>().symbolCorrect = false;
                gateIsCorrect = false;
             
            }
            else
            {
                codeBlocksToCheck[i].GetComponent<CodeBlockScript>().symbolCorrect = true;
            }
        }

        for(int i = 0; i < codeBlocksToCheck.Length; i++)
        {
            if(codeBlocksToCheck[i].GetComponent<CodeBlockScript>().symbolCorrect == false)
            {
                gateIsCorrect = false;
            }
        }

        return gateIsCorrect;
    }
}
