using UnityEngine;

public class InstructionsScript : MonoBehaviour
{

    public GameObject firstInstruction;
    public GameObject secondInstruction;

    private GameObject newFirstInstruction;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // if waveSpawner.waveNumber = 1 -> instruction graphic
        if (FirstInstructionReady(true))
        {
            // While the first condition holds, a new copy spawns every frame, and each copy is
            // destroyed after one second.
            newFirstInstruction = Instantiate(firstInstruction, transform.position, Quaternion.identity);
            newFirstInstruction.transform.parent = gameObject.transform;
            Destroy(newFirstInstruction, 1f);
        }
        // As the user has clicked, update to next instruction
        else if (SecondInstructionReady(true))
        {
            // spawn the instruction graphic for tap
            GameObject newSecondInstruction = Instantiate(secondInstruction, transform.position, Quaternion.identity);
            newSecondInstruction.transform.parent = gameObject.transform;
            Destroy(newSecondInstruction, 2f);
        }
        
    }

    private bool FirstInstructionReady(bool ready)
    {
        bool result = false;
        // Only during wave 1, before anything has scored and before the first click.
        if (WaveSpawner.waveNumber == 1 && LevelManager.scored == false &&
            ItemController.firstClick == false)
        {
            result = true;
        }

        return result;
    }

    private bool SecondInstructionReady(bool ready)
    {
        bool result = false;
        // A destroyed object tests as false, so the second prompt waits until the last first
        // prompt has expired after the click.
        if (WaveSpawner.waveNumber == 1 && LevelManager.scored == false &&
             ItemController.firstClick == true && !newFirstInstruction)
        {
            result = true;
        }

        return result;
    }
}
